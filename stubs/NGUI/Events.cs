// Replacement for NGUI's EventDelegate and UIEventTrigger: a wired method call, and a trigger's click list.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	readonly Action call;
	readonly MonoBehaviour target;
	readonly string method;

	public EventDelegate(Action call) { this.call = call; }

	// As the inspector wires it: a script and the name of its parameterless method.
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; method = methodName; }

	public void Execute()
	{
		if (call != null) call();
		else if (target != null) ((Action)Delegate.CreateDelegate(typeof(Action), target, method))();
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

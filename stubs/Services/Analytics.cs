// Stand-in for the analytics SDK (AnalytiAll.EventManager): logs each event with its parameters.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AnalytiAll
{
	public static class EventManager
	{
		public static void Custom(string name, Dictionary<string, string> parameters)
		{
			Debug.Log("Analytics " + name + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
		}
	}
}

/*
 * Cycles the UITexture through the texture list, starting at once and advancing one entry every
 * timer seconds, wrapping back to index 0 after the last entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimateTrick : MonoBehaviour {

	public List<Texture> texture = new List<Texture>();
	public float timer;
	UITexture uitex;
	int count;
	
	// Use this for initialization
	void Start () {
		uitex = gameObject.GetComponent<UITexture> ();
		count = 0;
		InvokeRepeating ("Animate", 0f, timer);
	}

	void Animate()
	{
		uitex.mainTexture = texture [count];
		count++;
		if (count >= texture.Count) 
		{
			count = 0;
		}
	}
}

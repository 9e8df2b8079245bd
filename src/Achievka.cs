/*
 * Replaces this object's UITexture image with lockTex unless PlayerPrefs stores 1 under the
 * object's name.
 */
using UnityEngine;

public class Achievka : MonoBehaviour 
{
	string str;
	public Texture lockTex;
	
	// Use this for initialization
	void Start () 
	{
		str = gameObject.name;
		if (PlayerPrefs.GetInt (str) != 1) {
			gameObject.GetComponent<UITexture>().mainTexture=lockTex;
		}
	}
}

/*
 * When OnBarChange is invoked, copies this object's progress bar value into the linked slider.
 */
using UnityEngine;

public class ScrollViewBar : MonoBehaviour {
	UIProgressBar bar;
	public UISlider slider;


	void Start () {
	
	}
	
	void Update () {	
	}

	public void OnBarChange(){
		slider.value = gameObject.GetComponent<UIProgressBar>().value;
	}
}

/*
 * Works opposite to ScrollViewBar: the slider starts at 0, and each position change pushes its
 * value into the bar.
 */
using UnityEngine;

public class ScrollViewDragThumb : MonoBehaviour {
	public UIProgressBar bar;
	UISlider slider;

	void Start () {
		slider = gameObject.GetComponent<UISlider>();
		slider.value = 0f;
	}

	void Update () {

	}

	public void OnChangePosition(){
		// Guards against calls arriving before Start has looked up the slider.
		if(slider != null)
			bar.value = slider.value;
	}
}

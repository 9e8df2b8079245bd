/*
 * Starts the text at value times normal scale and eases it back toward 1 each physics step;
 * ScaleUp enlarges it by 20% to restart the ease.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextEffect : MonoBehaviour {
	RectTransform text;
	public float value;
	Vector3 startV;

	void Start () {
		startV = new Vector3(value,value, value);
		text = gameObject.GetComponent<Text> ().rectTransform;
		text.transform.localScale = startV;
	}

	void FixedUpdate () {
		text.localScale = Vector3.Lerp(text.localScale, Vector3.one, Time.deltaTime * 2f);
	}

	void ScaleUp(){
		text.localScale *= 1.2f;
	}
}

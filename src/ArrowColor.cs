/*
 * Eases this object's material colour and scale on each fixed step. When NewBehaviourScript.way
 * equals the number parsed from the object's name, it grows toward bigScale and greenArr;
 * otherwise it shrinks toward smallScale and darkgreenArr. After CollideControl.death it fades to
 * transparent. WarningColor swaps greenArr to red while NewBehaviourScript.warning holds, and the
 * Line preference, read again every step, zeroes the alphas to hide the object.
 */
using UnityEngine;

public class ArrowColor : MonoBehaviour {

	int number;
	public Material mat;
	Color greenArr;
	Color redArr;
	Color whiteArr;
	Color trans;

	Vector3 bigScale;
	Vector3 smallScale;

	Color warningColor;
	Color notwarningColor;

	


	public Color darkgreenArr;
	
	// Use this for initialization
	void Start () {
		// The object name must be an integer string, since int.Parse throws otherwise.
		number = int.Parse (gameObject.name);

		smallScale = new Vector3 (2.689284f, 1f, 0.4f);
		bigScale = new Vector3 (3.2f, 1.1f, 0.5f);

		darkgreenArr = Color.green;
		darkgreenArr.a = 0.2f;
		
		greenArr = Color.green;
		greenArr.a = 0.5f;
		
		redArr = Color.red;
		redArr.a = 0.5f;
		
		whiteArr = Color.white;
		whiteArr.a = 0.2f;
		
		trans = Color.white;
		trans.a = 0;
		//------------------------------
		warningColor = redArr;
		notwarningColor = greenArr;
		//------------------------------
		
		
		//если выбрано ОТсутствие линий
		if (PlayerPrefs.GetInt ("Line") == 0) {
			greenArr.a = 0;
			whiteArr.a = 0;
			darkgreenArr.a = 0;
		}
		
		//если выбрано Наличие линий
		else {
			greenArr.a = 0.5f;
			whiteArr.a = 0.2f;
			darkgreenArr.a = 0.3f;
		}
	}
	
	void FixedUpdate () 
	{
		// This runs before the Line check because it copies a colour with alpha 0.5 into greenArr,
		// which the lines below then overwrite, so the red warning colour is also hidden when Line
		// is 0.
		WarningColor();

		//если выбрано ОТсутствие линий
		if (PlayerPrefs.GetInt ("Line") == 0) {
			greenArr.a = 0;
			whiteArr.a = 0;
			darkgreenArr.a = 0;
		}
		//если выбрано Наличие линий
		else
		{
			greenArr.a = 0.5f;
			whiteArr.a = 0.2f;
			darkgreenArr.a = 0.3f;
		}
		
		if (CollideControl.death == false) {
			if (NewBehaviourScript.way == number) {
				mat.color = Color.Lerp (mat.color, greenArr, Time.deltaTime * 3f);
				// Scale and colour both ease at three times deltaTime.
				gameObject.transform.localScale = Vector3.Lerp (gameObject.transform.localScale, bigScale, Time.deltaTime * 3f);
			} else {
				mat.color = Color.Lerp (mat.color, darkgreenArr, Time.deltaTime * 3f);
				
				gameObject.transform.localScale = Vector3.Lerp (gameObject.transform.localScale, smallScale, Time.deltaTime * 3f);
			}
		} else {
			mat.color = Color.Lerp (mat.color, trans, Time.deltaTime * 3f);
		}
	}

	void WarningColor()
	{
		if (NewBehaviourScript.warning==true) {
			greenArr=warningColor;
		}
		else
		{
			greenArr=notwarningColor;
		}
	}
}

// Replacement for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture, UIProgressBar, UISlider): they hold
// their values; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public float alpha { get => color.a; set => color.a = value; }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Outline }
	public string text = "";
	public int fontSize = 16;
	public FontStyle fontStyle;
	public Effect effectStyle;
}

public class UISprite : UIWidget { }

public class UITexture : UIWidget
{
	public Texture mainTexture;
	float mFill = 1f;
	public float fillAmount { get => mFill; set => mFill = Math.Clamp(value, 0f, 1f); }
}

public class UIProgressBar : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;

	// Kept within 0..1; a change runs onChange.
	public float value
	{
		get => mValue;
		set
		{
			float v = Math.Clamp(value, 0f, 1f);
			if (v == mValue) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}

	// Redraws the bar in NGUI; nothing to draw here.
	public void ForceUpdate() { }
}

public class UISlider : UIProgressBar { }

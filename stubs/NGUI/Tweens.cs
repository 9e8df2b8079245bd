// Replacement for NGUI's tweens (UITweener, TweenScale, TweenAlpha, TweenPosition, TweenRotation, TweenColor): while
// enabled they move their own object from `from` to `to` over `duration` in real (unscaled) time, as NGUI does.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public Style style;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor, dir = 1f;

	/// <summary>
	/// The factor moves at an even pace from the moment the tween is enabled: unlike NGUI's
	/// UITweener, this stub has no start delay, easing method or animation curve.
	/// </summary>
	void Update()
	{
		factor += dir * (duration > 0f ? 1f / duration : 1000f) * Time.unscaledDeltaTime;
		if (style == Style.Loop) { if (factor > 1f) factor -= MathF.Floor(factor); }
		else if (style == Style.PingPong)
		{
			if (factor > 1f) { factor = 1f - (factor - MathF.Floor(factor)); dir = -dir; }
			else if (factor < 0f) { factor = -factor; factor -= MathF.Floor(factor); dir = -dir; }
		}
		if (style == Style.Once && (duration == 0f || factor > 1f || factor < 0f))
		{
			factor = Math.Clamp(factor, 0f, 1f);
			OnUpdate(factor);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else OnUpdate(factor);
	}

	public void Play() => Play(true);
	public void PlayForward() => Play(true);
	public void PlayReverse() => Play(false);

	public void Play(bool forward)
	{
		dir = forward ? 1f : -1f;
		enabled = true;
		Update();
	}

	public void ResetToBeginning()
	{
		factor = dir < 0f ? 1f : 0f;
		OnUpdate(factor);
	}

	protected abstract void OnUpdate(float f);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float f) => transform.localScale = Vector3.Lerp(from, to, f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f) => transform.localPosition = Vector3.Lerp(from, to, f);
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f)
	{
		Vector3 v = Vector3.Lerp(from, to, f);
		transform.lr = Quaternion.Euler(v);
	}
}

// Fades the widget on its object.
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void OnUpdate(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = from + (to - from) * f;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	protected override void OnUpdate(float f)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, f);
	}
}

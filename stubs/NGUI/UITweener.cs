// Stand-in for NGUI's tweens: still until played, then each frame the factor moves by
// deltaTime / duration in the direction played; at its end the tween stops and calls back.
using System;
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor;
	bool playing;
	Direction direction = Direction.Forward;
	readonly List<Action> onFinished = new List<Action>();

	public void PlayForward()
	{
		Play(Direction.Forward);
	}

	public void PlayReverse()
	{
		Play(Direction.Reverse);
	}

	void Play(Direction dir)
	{
		direction = dir;
		playing = true;
	}

	// Rewinds to the start of the direction last played, without moving anything.
	public void ResetToBeginning()
	{
		factor = direction == Direction.Reverse ? 1f : 0f;
		playing = false;
	}

	public void AddOnFinished(Action callback)
	{
		onFinished.Add(callback);
	}

	protected void Update()
	{
		if (!playing)
			return;
		factor = Mathf.Clamp(factor + (int)direction * Time.deltaTime / duration, 0, 1);
		Sample(factor);
		if (factor == (direction == Direction.Forward ? 1f : 0f))
		{
			playing = false;
			onFinished.ForEach(f => f());
		}
	}

	protected abstract void Sample(float t);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float t)
	{
		transform.localPosition = Vector3.Lerp(from, to, t);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1, 1, 1), to = new Vector3(1, 1, 1);

	protected override void Sample(float t)
	{
		transform.localScale = Vector3.Lerp(from, to, t);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void Sample(float t)
	{
		GetComponent<UITexture>().alpha = Mathf.Lerp(from, to, t);
	}
}

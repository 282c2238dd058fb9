/*
 * Animates a face through optional Animators. One coroutine blinks at random intervals. While
 * talking, Update starts a new random mouth clip whenever the mouth is back in Default. A second
 * coroutine periodically forces a pause through forceStopTalking. StartTalking and StopTalking
 * flip isTalking and reset the marker that ActionDuration measures from.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FaceController : MonoBehaviour
{
	public Animator head;
	public Animator eyes;
	public Animator brows;
	public Animator mouth;
	public Vector2 blinkRange = new Vector2(2, 5);
	public Vector2 mouthStopRange = new Vector2(1, 3);
	public Vector2 mouthPauseDurationRange = new Vector2(0.25f, 1);
	private float timeMarker;
	public bool isTalking { get; private set; }
	bool forceStopTalking;

	public int numMouthAnimations;
	private List<int> mouthIndices;
	private int prevMouthIndex = -1;

	public float ActionDuration
	{
		get { return Time.realtimeSinceStartup - timeMarker; }
	}

	// Use this for initialization
	void Awake()
	{
		isTalking = false;
		
		mouthIndices = new List<int>();
		// Clip numbers run from 1 to numMouthAnimations, e.g. 3 gives Talk1, Talk2 and Talk3.
		for (int i = 1; i < numMouthAnimations + 1; ++i)
		{
			mouthIndices.Add (i);
		}

		StartCoroutine(BlinkControl());
		StartCoroutine(MouthController());
	}

	IEnumerator BlinkControl()
	{
		while (true)
		{
			yield return new WaitForSeconds(Random.Range(blinkRange.x, blinkRange.y));
			Blink();
		}
	}

	IEnumerator MouthController()
	{
		while (true)
		{
			yield return new WaitForSeconds(Random.Range(mouthStopRange.x, mouthStopRange.y));
			if (isTalking)
			{
				if (mouth != null)
					mouth.Play("Default");
				if (head != null)
					head.Play("Default");
				forceStopTalking = true;
			}

			// The head only goes back to Talk after the pause if talking is still on.
			yield return new WaitForSeconds(Random.Range(mouthPauseDurationRange.x, mouthPauseDurationRange.y));
			forceStopTalking = false;
			if (isTalking)
			{
				if (head != null)
					head.Play("Talk");
			}
		}
	}

	public void SetBrowMood(string mood)
	{
		if (brows != null)
			brows.Play(mood);
	}

	void Update()
	{
		if (isTalking)
		{
			if (!forceStopTalking)
			{
				if (mouth != null && mouth.GetCurrentAnimatorStateInfo(0).IsName ("Default"))
					PlayRandomMouthAnimation();
			}
		}
		else
		{
			SetBrowMood("Default");
		}
	}

	public void Blink()
	{
		if (eyes != null)
			eyes.Play("Blink");
	}

	private void PlayRandomMouthAnimation()
	{
		List<int> options = new List<int>(mouthIndices);
		// Removing the last clip means no clip plays twice in a row. Since prevMouthIndex starts
		// at -1, the first pick can be any clip.
		options.Remove(prevMouthIndex);
		int index = options[Random.Range(0, options.Count)];
		prevMouthIndex = index;

		if (mouth)
			mouth.Play("Talk" + index);
	}

	public void StartTalking()
	{
		if (head != null)
			head.Play("Talk");
		PlayRandomMouthAnimation();
		isTalking = true;
		timeMarker = Time.realtimeSinceStartup;
	}

	public void StopTalking()
	{
		if (head != null)
			head.Play("Default");
		if (mouth != null)
			mouth.Play("Default");
		isTalking = false;
		timeMarker = Time.realtimeSinceStartup;
	}
}

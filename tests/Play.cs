using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new world: the engine stand-in is static, as the engine is.
public abstract class Play
{
	protected Bar bar;

	protected Play()
	{
		Engine.Reset();
	}

	// Builds the bar and presses Return once the prompt shows, at clock 2 s: music time 0.
	protected void StartGame()
	{
		bar = Bar.Build();
		Run(2 - Engine.FrameTime);
		Press(KeyCode.Return);
	}

	protected static void Run(float seconds)
	{
		for (int end = Time.frameCount + (int)Math.Round(seconds / Engine.FrameTime); Time.frameCount < end;)
			Engine.Frame();
	}

	protected static void RunTo(float musicTime)
	{
		while (MusicManager.CurrentTime < musicTime)
			Engine.Frame();
	}

	protected static void Press(KeyCode key)
	{
		Input.Hold(key);
		Engine.Frame();
		Input.Release(key);
	}

	protected static string State(Animator animator)
	{
		return new[] { "Default", "Talk", "Talk1", "Talk2", "Talk3", "Blink", "Angry", "Open" }.FirstOrDefault(s => animator.GetCurrentAnimatorStateInfo(0).IsName(s));
	}

	protected static string Art(ArtPanel panel)
	{
		return panel.GetComponent<UITexture>().mainTexture?.name;
	}
}

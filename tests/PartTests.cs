/*
 * Checks single parts apart from the story: faces while talking, art panel tweens, camera views,
 * panel zoom and fade, parallax layers, resolution choice and the UI viewport. Some tests build
 * the whole bar only for its wiring and drive Engine.Frame directly. Others put one component on a
 * fresh GameObject, which AddComponent wakes at once because new objects start active.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 11 to 17: the faces, panels, cameras and screen.
public class PartTests : Play
{
	[Fact]
	public void TalkingFacesChangeMouthClipsBetweenPausesAndBlink()
	{
		bar = Bar.Build();
		FaceController face = bar.bountyHunter.face;
		face.brows.Play("Angry");
		Run(0.1f);
		// A mood played on the brows falls back to Default within 0.1 s when the face is not told
		// otherwise.
		Assert.Equal("Default", State(face.brows));
		face.StartTalking();
		Assert.Equal("Talk", State(face.head));
		List<string> mouth = new List<string>();
		List<int> frames = new List<int>();
		int blinks = 0;
		// Twenty seconds at 60 frames.
		for (int i = 0; i < 20 * 60; i++)
		{
			Engine.Frame();
			if (State(face.mouth) != mouth.LastOrDefault())
			{
				mouth.Add(State(face.mouth));
				frames.Add(0);
			}
			frames[frames.Count - 1]++;
			if (State(face.eyes) == "Blink")
			{
				blinks++;
				// The eyes are reopened so the next blink is seen as a fresh change.
				face.eyes.Play("Open");
			}
		}
		Assert.InRange(blinks, 4, 10);
		List<string> clips = mouth.Where(s => s != "Default").ToList();
		Assert.InRange(clips.Count, 5, 20);
		Assert.DoesNotContain(mouth.Zip(mouth.Skip(1)), p => p.First != "Default" && p.Second != "Default");
		// Pauses last 15 to 60 frames (0.25 to 1 s); the last run is skipped because the loop may
		// cut it short.
		Assert.All(mouth.Zip(frames).SkipLast(1).Where(p => p.First == "Default"), p => Assert.InRange(p.Second, 15, 60));
		Assert.All(clips.Zip(clips.Skip(1)), p => Assert.NotEqual(p.First, p.Second));
		face.StopTalking();
		Assert.Equal(new[] { "Default", "Default" }, new[] { State(face.head), State(face.mouth) });
		Run(1);
		Assert.Equal(1f, face.ActionDuration, 3);
		// Stopped in a pause and started after it, the mouth takes a new clip once back in Default.
		face.StartTalking();
		while (State(face.head) == "Talk")
			Engine.Frame();
		face.StopTalking();
		Run(1.1f);
		face.StartTalking();
		face.mouth.Play("Default");
		Engine.Frame();
		Assert.NotEqual("Default", State(face.mouth));
	}

	[Fact]
	public void AnExitedPanelGoesBackToItsStartToEnterAgain()
	{
		bar = Bar.Build();
		ArtPanel panel = bar.killerPanel;
		panel.Enter.PlayForward();
		Run(1);
		Assert.Equal(0f, panel.transform.position.y);
		panel.Exit.PlayForward();
		Run(0.25f);
		// The exit runs 0 to 400 over 0.5 s, so it stands at 200 after 0.25 s; the entry from -400
		// likewise stands at -200.
		Assert.Equal(200f, panel.transform.position.y, 1);
		Run(0.5f);
		Assert.Equal(-400f, panel.transform.position.y);
		panel.Enter.PlayForward();
		Run(0.25f);
		Assert.Equal(-200f, panel.transform.position.y, 1);
	}

	[Fact]
	public void APanelMissingATweenWarns()
	{
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// Debug.LogWarning writes to the console, so the warning is caught by swapping Console.Out
		// while the panel wakes.
		Console.SetOut(output);
		new GameObject("Lonely panel").AddComponent<ArtPanel>();
		Console.SetOut(console);
		Assert.Contains("Enter or Exit Tween missing from ArtPanel: Lonely panel", output.ToString());
	}

	[Fact]
	public void CameraViewsRenderToTheirPanelFollowTheSideAndZoomOut()
	{
		bar = Bar.Build();
		CameraView top = bar.top;
		Assert.Same(top.cam.targetTexture, top.panel.mainTexture);
		Assert.Equal((1920, 360), (top.cam.targetTexture.width, top.cam.targetTexture.height));
		Run(3);
		Assert.InRange(top.transform.position.x, -10.1f, -9.9f);
		Assert.NotEqual(0f, top.transform.position.y);
		top.zoomOut = true;
		Run(10);
		Assert.Equal(top.zoomOutPosition.y, top.transform.localPosition.y, 3);
		Assert.Equal(top.zoomOutOrthoSize, top.cam.orthographicSize, 3);
	}

	[Fact]
	public void PanelsZoomOutAtZoomOutAndFadeOnce()
	{
		StartGame();
		RunTo(HardcodedEvents.ZoomOut);
		Assert.Equal(1f, bar.panels.BottomPanel.transform.localScale.x);
		Run(3);
		Assert.All(new[] { bar.panels.LeftPanel, bar.panels.RightPanel, bar.panels.BottomPanel }, p => Assert.Equal(0.5f, p.transform.localScale.x));
		Assert.True(bar.top.zoomOut && bar.bottom.zoomOut);
		UITexture fade = bar.panels.fadePanel.GetComponent<UITexture>();
		// The fade plays only once: the second FadeIn leaves alpha at 1.
		PanelManager.FadeIn();
		Run(1.5f);
		Assert.Equal(0f, fade.alpha);
		PanelManager.FadeOut();
		Run(1.5f);
		Assert.Equal(1f, fade.alpha);
		PanelManager.FadeIn();
		Run(1.5f);
		Assert.Equal(1f, fade.alpha);
	}

	[Fact]
	public void ParallaxLayersStandAtTheirMagnitudesTimesRange()
	{
		ParallaxManager parallax = new GameObject("Parallax").AddComponent<ParallaxManager>();
		ParallaxChild layer = new GameObject("Layer").AddComponent<ParallaxChild>();
		layer.Magnitudes = new Vector2(10, 4);
		layer.Distance = 3;
		parallax.parallaxLayers.Add(layer);
		parallax.range = -0.5f;
		Engine.Frame();
		// x is 10 × -0.5, y is 4 × -0.5, and z is the distance 3.
		Assert.Equal(new Vector3(-5, -2, 3), layer.transform.localPosition);
	}

	[Theory]
	[InlineData(1440, 900, 1366, 768)]
	[InlineData(600, 400, 640, 360)]
	[InlineData(2560, 1440, 2560, 1440)]
	public void TheWidestResolutionThatFitsIsChosen(int screenWidth, int screenHeight, int width, int height)
	{
		Screen.currentResolution = new Resolution { width = screenWidth, height = screenHeight };
		// The choice is made as the component wakes; 600 by 400 gives 640 by 360.
		new GameObject("Fixer").AddComponent<ResolutionFixer>();
		Assert.Equal((width, height), (Screen.width, Screen.height));
	}

	[Fact]
	public void TheViewportFollowsItsCornersOnTheMainCamera()
	{
		Screen.SetResolution(1000, 500, false);
		new GameObject("Main camera") { tag = "MainCamera" }.AddComponent<Camera>();
		GameObject go = new GameObject("Viewport");
		// The object stays off until its corners and fullSize are set.
		go.SetActive(false);
		go.AddComponent<Camera>();
		UIViewport viewport = go.AddComponent<UIViewport>();
		(viewport.topLeft = new GameObject("Top left").transform).position = new Vector3(-4, 3, 0);
		(viewport.bottomRight = new GameObject("Bottom right").transform).position = new Vector3(4, -1, 0);
		viewport.fullSize = 10;
		go.SetActive(true);
		Engine.Frame();
		// The main camera sits at the origin with size 5, so one unit is 500 / 10 = 50 px. Corner
		// (-4, 3) lands at (300, 400) and (4, -1) at (700, 200), giving x 0.3, y 0.4 and a size of
		// 0.4 by 0.4. The orthographicSize of 4 equals fullSize 10 × 0.4.
		Assert.Equal(new Rect(0.3f, 0.4f, 0.4f, 0.4f), go.GetComponent<Camera>().rect);
		Assert.Equal(4f, go.GetComponent<Camera>().orthographicSize);
	}
}

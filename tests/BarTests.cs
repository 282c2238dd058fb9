/*
 * Plays the example bar through its scripted story and checks what a player would see: prompts,
 * the intro, music volumes, who talks, which panels show and which way the bartender faces. Each
 * test builds a fresh bar, most through StartGame, then moves time on with Run for a span or RunTo
 * for a music time. Keys are tapped with Press or held with Input.Hold and Input.Release. Times
 * come from the HardcodedEvents marks or the event seconds set in Bar.Load, so changing either
 * moves these checks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1 to 10, played through the bar of the example.
public class BarTests : Play
{
	[Fact]
	public void ReturnStartsOnlyOnceThePromptShowsAndEscapeQuits()
	{
		bar = Bar.Build();
		Run(0.5f);
		// At 0.5 s the prompt is still fading in, and a Return pressed then does not start the
		// music; by 2 s it does.
		Assert.InRange(bar.intro.enterButton.alpha, 0.1f, 0.95f);
		Press(KeyCode.Return);
		Assert.False(bar.music.drums.isPlaying);
		Run(1.5f);
		Press(KeyCode.Return);
		Assert.True(bar.music.drums.isPlaying);
		Assert.False(Engine.quit);
		Press(KeyCode.Escape);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void IntroShowsTheTextSendsTheBandOffAndBackThenLiftsTheMasks()
	{
		StartGame();
		IntroManager intro = bar.intro;
		bool[] Band() => intro.jazzCharacters.Select(g => g.activeSelf).ToArray();
		// The text is up by 1.1 s and gone 3 s later; the band then leaves one player every 0.5 s,
		// returns with the mask, and the two masks lift a second apart.
		Run(1.1f);
		Assert.True(intro.introTexture.activeSelf);
		Run(3);
		Assert.False(intro.introTexture.activeSelf);
		Run(1);
		Assert.Equal(new[] { false, true, true }, Band());
		Run(0.5f);
		Assert.Equal(new[] { false, false, true }, Band());
		Run(0.5f);
		Assert.Equal(new[] { false, false, false }, Band());
		Run(2);
		Assert.Equal(new[] { true, true, true }, Band());
		Assert.True(intro.GameMask.activeSelf && intro.jazuTexture.activeSelf);
		Run(1);
		Assert.False(intro.GameMask.activeSelf || intro.jazuTexture.activeSelf);
		Assert.True(intro.TopMask.activeSelf);
		Run(1);
		Assert.False(intro.TopMask.activeSelf);
	}

	[Fact]
	public void PromptsShowOnceAtTheirTimesAndTheCreditsAtFadeOut()
	{
		StartGame();
		UITexture enter = bar.intro.enterButton, space = bar.intro.spaceButton;
		// The enter prompt is fully shown at CanTalk + 2 and gone by CanTalk + 9; the space prompt
		// clears once Space is pressed.
		RunTo(HardcodedEvents.CanTalk + 2);
		Assert.Equal(1f, enter.alpha);
		Assert.Equal(0f, space.alpha);
		RunTo(HardcodedEvents.CanTalk + 9);
		Assert.Equal(0f, enter.alpha);
		RunTo(HardcodedEvents.BountyHunter + 2);
		Assert.Equal(1f, space.alpha);
		Press(KeyCode.Space);
		Run(3);
		Assert.Equal(0f, space.alpha);
		Assert.Equal(0f, enter.alpha);
		RunTo(HardcodedEvents.FadeOut);
		Assert.False(bar.intro.credits.activeSelf || bar.intro.GameMask.activeSelf);
		Run(0.1f);
		Assert.True(bar.intro.credits.activeSelf && bar.intro.GameMask.activeSelf);
	}

	[Fact]
	public void MusicStartsSilentThenFollowsWhoTalks()
	{
		StartGame();
		// Every track plays from the start at volume 0; only its volume changes later.
		Assert.All(bar.music.characters.SelectMany(c => c.tracks), t => Assert.True(t.source.isPlaying && t.source.volume == 0));
		Assert.True(bar.music.drums.isPlaying && bar.music.bass.isPlaying);
		Run(2 * Engine.FrameTime);
		// PrevTime trails CurrentTime by one frame.
		Assert.Equal(Engine.FrameTime, MusicManager.PrevTime, 4);
		Assert.Equal(2 * Engine.FrameTime, MusicManager.CurrentTime, 4);
		RunTo(10);
		Assert.Equal(0.8f, bar.murderer.tracks[0].source.volume, 2);
		Assert.Equal(0f, bar.bountyHunter.tracks[0].source.volume);
		// A disabled patron keeps talking but its track falls silent within 2 s.
		bar.murderer.enabled = false;
		Run(2);
		Assert.True(bar.murderer.face.isTalking);
		Assert.InRange(bar.murderer.tracks[0].source.volume, 0f, 0.01f);
	}

	[Fact]
	public void HeldReturnLetsTheBartenderTalkFromCanTalkToZoomOut()
	{
		StartGame();
		MusicTrack murder = bar.barman.tracks[0], cool = bar.barman.tracks[1];
		// Return held from before CanTalk still makes the bartender talk once CanTalk passes, so a
		// held key counts, not just a fresh press.
		Input.Hold(KeyCode.Return);
		RunTo(HardcodedEvents.CanTalk - 1);
		Assert.False(bar.barman.face.isTalking);
		RunTo(HardcodedEvents.CanTalk + 2);
		Assert.True(bar.barman.face.isTalking);
		Assert.True(murder.source.volume > 0.7f && cool.source.volume == 0);
		Input.Release(KeyCode.Return);
		Run(2);
		Assert.False(bar.barman.face.isTalking);
		Assert.True(cool.source.volume > 0.7f && murder.source.volume < 0.1f);
		RunTo(HardcodedEvents.ZoomOut + 1);
		Input.Hold(KeyCode.Return);
		Run(1);
		Assert.False(bar.barman.face.isTalking);
	}

	[Fact]
	public void SpaceTurnsTheBartenderOnlyBetweenBountyHunterAndZoomOut()
	{
		StartGame();
		// Space before the BountyHunter mark is ignored; the bartender still faces the murderer,
		// at x -7.
		RunTo(HardcodedEvents.BountyHunter - 1);
		Press(KeyCode.Space);
		Assert.True(bar.top.moveLeft);
		RunTo(HardcodedEvents.BountyHunter + 1);
		Assert.Equal(-7f, bar.bartender.transform.position.x);
		Press(KeyCode.Space);
		Run(1);
		Assert.False(bar.top.moveLeft);
		Assert.True(bar.sprite.transform.localScale.x < 0 && bar.spriteBottom.transform.localScale.x < 0);
		Assert.True(bar.bountyHunter.enabled);
		Assert.False(bar.murderer.enabled);
		Assert.Equal(-6f, bar.bartender.transform.position.x, 1);
		Assert.Equal(-1f, bar.parallax.range);
		Assert.True(bar.top.transform.position.x > 5);

		Input.Hold(KeyCode.Return);
		RunTo(37);
		// "The regulars" runs from 36 to 41 on the right; turning away sends it back down to -400
		// within a second.
		Assert.Equal("The regulars", Art(bar.bountyHunterPanel));
		Assert.Equal(0f, bar.bountyHunterPanel.transform.position.y);
		Press(KeyCode.Space);
		Run(1);
		Assert.Equal(-400f, bar.bountyHunterPanel.transform.position.y);
		Assert.True(bar.murderer.enabled && !bar.bountyHunter.enabled && bar.sprite.transform.localScale.x > 0);
		Assert.Equal(1f, bar.parallax.range);

		RunTo(HardcodedEvents.ZoomOut + 1);
		Press(KeyCode.Space);
		Assert.True(bar.top.moveLeft);
	}

	[Fact]
	public void HeldReturnShowsTheFacedSidesEventsUntilTheirStopTime()
	{
		StartGame();
		// Return held from 22 shows "Last orders" (21 to 27) even though its start has passed;
		// "Shrug" is dontTalk.
		RunTo(22);
		Input.Hold(KeyCode.Return);
		Run(1);
		Assert.Equal("Last orders", Art(bar.killerPanel));
		Assert.Null(Art(bar.bountyHunterPanel));
		RunTo(26.9f);
		Assert.Equal(0f, bar.killerPanel.transform.position.y);
		RunTo(27);
		Run(0.1f);
		Assert.True(bar.killerPanel.transform.position.y > 0);
		RunTo(61);
		Assert.Equal("Shrug", Art(bar.killerPanel));
		Assert.False(bar.barman.face.isTalking);
	}

	[Theory]
	[InlineData(49, 0)]
	[InlineData(51, 2)]
	[InlineData(61, 0)]
	[InlineData(96, 1)]
	[InlineData(108, 0)]
	public void BartendersEyesFollowTheStory(float musicTime, int eyeState)
	{
		StartGame();
		RunTo(musicTime);
		Assert.Equal(eyeState, bar.barman.face.eyes.GetInteger("EyeState"));
	}

	[Fact]
	public void PatronEventsShowTheirArtSetTheBrowsAndTalk()
	{
		StartGame();
		MusicCharacter m = bar.murderer;
		RunTo(6);
		Assert.Equal("Murder weapon", Art(m.panel));
		Assert.Equal(0f, m.panel.transform.position.y);
		Assert.Equal("Angry", State(m.face.brows));
		Assert.True(m.face.isTalking);
		RunTo(15);
		Run(0.1f);
		Assert.True(m.panel.transform.position.y > 0);
		Assert.Equal(m.backgroundColor.r, m.colorCam.backgroundColor.r, 3);
		RunTo(19);
		Assert.Equal("Alibi", Art(m.panel));
		// An event with an empty mood leaves the brows as the last mood set.
		Assert.Equal("Angry", State(m.face.brows));
		RunTo(HardcodedEvents.ZoomOut + 0.1f);
		Assert.False(m.face.isTalking);
	}

	[Fact]
	public void DisablingAPatronEndsItsEventAndEnablingDropsThePast()
	{
		StartGame();
		MusicCharacter m = bar.murderer;
		RunTo(20);
		m.enabled = false;
		Run(1);
		Assert.Equal(-400f, m.panel.transform.position.y);
		m.enabled = true;
		// Re-enabling at 20 drops every event that started earlier, leaving those from 58 on.
		Assert.Equal(new[] { "Old case", "Stare", "Confession" }, m.panelEvents.Select(e => e.texture.name));
		RunTo(81);
		Assert.Equal("Stare", Art(m.panel));
		Assert.False(m.face.isTalking);
	}

	[Fact]
	public void PatronsTakeTurnsTalking()
	{
		StartGame();
		RunTo(34);
		Press(KeyCode.Space);
		Run(0.5f);
		Assert.Equal("Wanted poster", Art(bar.bountyHunter.panel));
		Assert.True(bar.murderer.face.isTalking);
		Assert.False(bar.bountyHunter.face.isTalking);
		bar.murderer.face.StopTalking();
		// The bounty hunter starts talking between 0.4 and 0.6 s after the murderer stops.
		Run(0.4f);
		Assert.False(bar.bountyHunter.face.isTalking);
		Run(0.2f);
		Assert.True(bar.bountyHunter.face.isTalking);
	}
}

// The engine's part: builds the bar as the scene would, with the game's own classes, then runs its
// frames, holding the keys typed on standard input ("SECONDS KEY HOLD" a line) and printing once a
// clock second what a player would see.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the built scene: each field keeps a component that Program.Report and the tests read back
/// after frames have run.
/// </summary>
public class Bar
{
	public MusicManager music;
	public IntroManager intro;
	public Bartender bartender;
	public MusicCharacter barman, murderer, bountyHunter;
	public ArtPanel killerPanel, bountyHunterPanel;
	public SpriteRenderer sprite, spriteBottom;
	public PanelManager panels;
	public ParallaxManager parallax;
	public CameraView top, bottom;
	public UIViewport viewport;
	/// <summary>
	/// Every object made by Obj, in creation order; Build walks this list to switch them on.
	/// </summary>
	readonly List<GameObject> scene = new List<GameObject>();

	// Every object is made inactive, its fields set, then all are activated, as a scene loads.
	public static Bar Build()
	{
		Bar bar = new Bar();
		bar.Load();
		// Each object was made inactive, so switching it on here sends Awake and OnEnable to
		// components whose fields are already set; the intro text and credits stay off.
		foreach (GameObject go in bar.scene)
			go.SetActive(go != bar.intro.introTexture && go != bar.intro.credits);
		return bar;
	}

	/// <summary>
	/// The object is switched off at once, so components added to it are not woken until Build
	/// switches it on.
	/// </summary>
	GameObject Obj(string name, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = new Vector3(x, y, 0);
		scene.Add(go);
		return go;
	}

	T Add<T>(string name, float x = 0, float y = 0) where T : Component, new()
	{
		return Obj(name, x, y).AddComponent<T>();
	}

	/// <summary>
	/// Engine.Frame sends Start, Update and LateUpdate in the order components were added, so
	/// HardcodedEvents, made first, runs ahead of the rest each frame.
	/// </summary>
	void Load()
	{
		Add<HardcodedEvents>("HardcodedEvents");
		music = Add<MusicManager>("Music");
		music.drums = Add<AudioSource>("Drums");
		music.bass = Add<AudioSource>("Bass");
		// Tracks follow the order of the emotions given, so tracks[0] is MURDER and tracks[1] is
		// COOL, as Report reads them.
		barman = Character("Bartender", 0, MusicTrackEmotion.MURDER, MusicTrackEmotion.COOL);
		barman.isBartender = true;
		murderer = Character("Murderer", -480, MusicTrackEmotion.Neutral);
		// Start and stop times are music seconds; "Stare" is marked dontTalk, so the face stays
		// silent while it shows.
		murderer.panelEvents = new List<ArtPanelEvent> {
			Event("Murder weapon", 5, 15, "Angry"), Event("Alibi", 18, 28), Event("Old case", 58, 78),
			Event("Stare", 80, 84, "", true), Event("Confession", 85, 100) };
		bountyHunter = Character("Bounty hunter", 480, MusicTrackEmotion.Neutral);
		bountyHunter.panelEvents = new List<ArtPanelEvent> {
			Event("Wanted poster", 33, 45, "Sad"), Event("The chase", 46, 55), Event("Reward", 70, 90) };
		murderer.other = bountyHunter;
		bountyHunter.other = murderer;
		music.characters = new List<MusicCharacter> { barman, murderer, bountyHunter };

		panels = Add<PanelManager>("Panels");
		// TweenAlpha sets the alpha of the UITexture on its own object, so both go on one object;
		// forward play moves alpha from 1 to 0.
		panels.fadePanel = Add<UITexture>("Fade").gameObject.AddComponent<TweenAlpha>();
		panels.fadePanel.from = 1;
		panels.fadePanel.to = 0;
		panels.LeftPanel = Zoom("Left panel");
		panels.RightPanel = Zoom("Right panel");
		panels.BottomPanel = Zoom("Bottom panel");
		panels.topScreen = top = View("Top screen", new Vector3(0, 2, -10), 3);
		panels.bottomScreen = bottom = View("Bottom screen", new Vector3(0, -2, -10), 3);

		parallax = Add<ParallaxManager>("Parallax");
		// Layer i gets magnitudes (2i, 0.5i) and distance 10i; with range -1, layer 2 stands at
		// (-4, -1, 20).
		for (int i = 1; i <= 3; i++)
		{
			ParallaxChild layer = Add<ParallaxChild>("Layer " + i);
			layer.Magnitudes = new Vector2(2 * i, 0.5f * i);
			layer.Distance = 10 * i;
			parallax.parallaxLayers.Add(layer);
		}

		bartender = Add<Bartender>("Bartender");
		// Engine.Set finds the field by name, private ones included; a misspelt name leaves
		// GetField returning null, and SetValue then throws.
		Engine.Set(bartender, "parallax", parallax);
		Engine.Set(bartender, "cameraView", top);
		Engine.Set(bartender, "character", barman);
		Engine.Set(bartender, "sprite", sprite = Add<SpriteRenderer>("Bartender sprite"));
		// This field takes a Transform, so the renderer's transform is passed rather than the
		// renderer.
		Engine.Set(bartender, "spriteBottom", (spriteBottom = Add<SpriteRenderer>("Bartender bottom")).transform);
		Engine.Set(bartender, "murderer", murderer);
		Engine.Set(bartender, "bountyHunter", bountyHunter);
		// The two side panels stand at x -480 and 480, the same places as the murderer's and
		// bounty hunter's own panels.
		bartender.killerPanel = killerPanel = Panel("Bartender left", -480);
		bartender.bountyHunterPanel = bountyHunterPanel = Panel("Bartender right", 480);
		bartender.killerEvents = new List<ArtPanelEvent> { Event("Last orders", 21, 27), Event("Shrug", 60, 70, "", true) };
		bartender.bountyHunterEvents = new List<ArtPanelEvent> { Event("The regulars", 36, 41), Event("Tip jar", 75, 85) };

		intro = Add<IntroManager>("Intro");
		intro.music = music;
		// These are plain objects with no components; the intro only switches them on and off.
		intro.introTexture = Obj("Intro text");
		intro.jazuTexture = Obj("Jazu");
		intro.jazzCharacters = new[] { "Sax", "Piano", "Drummer" }.Select(n => Obj(n)).ToArray();
		intro.GameMask = Obj("GameMask");
		intro.TopMask = Obj("TopMask");
		intro.credits = Obj("Credits");
		intro.enterButton = Add<UITexture>("Enter prompt");
		intro.spaceButton = Add<UITexture>("Space prompt");
		// Both prompts start invisible.
		intro.enterButton.alpha = intro.spaceButton.alpha = 0;
		intro.introDelay = intro.jazzCharDelay = intro.gameMaskDelay = intro.topMaskDelay = 1;
		intro.introDuration = 3;
		intro.jazzCharSpace = 0.5f;
		intro.jazzCharDuration = 2;

		Add<ResolutionFixer>("ResolutionFixer");
		// Camera.main returns the first enabled, active camera with this tag.
		Add<Camera>("Main camera").gameObject.tag = "MainCamera";
		viewport = Add<Camera>("Viewport camera").gameObject.AddComponent<UIViewport>();
		viewport.topLeft = Obj("Top left", -4, 3).transform;
		viewport.bottomRight = Obj("Bottom right", 4, -1).transform;
	}

	MusicCharacter Character(string name, float x, params MusicTrackEmotion[] emotions)
	{
		MusicCharacter c = Add<MusicCharacter>(name);
		// One AudioSource for each emotion, each with a target volume of 0.8; the tests find the
		// murderer's track at that volume by music second 10.
		c.tracks = emotions.Select(e => new MusicTrack { emotion = e, source = Add<AudioSource>(name + " " + e), targetVolume = 0.8f }).ToList();
		c.panelEvents = new List<ArtPanelEvent>();
		c.face = Add<FaceController>(name + " face");
		c.face.head = Add<Animator>(name + " head");
		c.face.eyes = Add<Animator>(name + " eyes");
		c.face.brows = Add<Animator>(name + " brows");
		c.face.mouth = Add<Animator>(name + " mouth");
		c.face.numMouthAnimations = 3;
		c.panel = Panel(name + " panel", x);
		c.colorCam = Add<Camera>(name + " colour camera");
		c.backgroundColor = new Color(0.2f, 0.1f, 0.3f);
		c.colorLerpSpeed = 1;
		return c;
	}

	// Off screen below its place, it enters up into view and exits further up.
	ArtPanel Panel(string name, float x)
	{
		ArtPanel panel = Add<ArtPanel>(name, x, -400);
		// Holds the art an event shows; Report prints its mainTexture name, or "-" when none is
		// set.
		panel.gameObject.AddComponent<UITexture>();
		panel.Enter = Tween(panel.gameObject, new Vector3(x, -400, 0), new Vector3(x, 0, 0));
		panel.Exit = Tween(panel.gameObject, new Vector3(x, 0, 0), new Vector3(x, 400, 0));
		return panel;
	}

	/// <summary>
	/// Half a second either way. An exit from y 0 to 400 stands at 200 after 0.25 s.
	/// </summary>
	static TweenPosition Tween(GameObject go, Vector3 from, Vector3 to)
	{
		TweenPosition tween = go.AddComponent<TweenPosition>();
		tween.from = from;
		tween.to = to;
		tween.duration = 0.5f;
		return tween;
	}

	/// <summary>
	/// from keeps its default scale (1, 1, 1), so playing forward halves the x and y scale over 2
	/// s.
	/// </summary>
	TweenScale Zoom(string name)
	{
		TweenScale tween = Add<TweenScale>(name);
		tween.to = new Vector3(0.5f, 0.5f, 1);
		tween.duration = 2;
		return tween;
	}

	CameraView View(string name, Vector3 zoomOutPosition, float zoomOutOrthoSize)
	{
		CameraView view = Add<CameraView>(name);
		view.cam = view.gameObject.AddComponent<Camera>();
		view.panel = Add<UITexture>(name + " texture");
		view.idleMagnitude = 0.1f;
		view.idleSpeed = 1;
		view.zoomOutPosition = zoomOutPosition;
		view.zoomOutOrthoSize = zoomOutOrthoSize;
		return view;
	}

	static ArtPanelEvent Event(string art, float start, float stop, string mood = "", bool dontTalk = false)
	{
		// Only the texture name is set; Report and the tests identify the art by that name.
		return new ArtPanelEvent { texture = new Texture { name = art }, startTime = start, stopTime = stop, expression = new FacialExpression { mood = mood }, dontTalk = dontTalk };
	}
}

public static class Program
{
	public static void Main()
	{
		// Each line "SECONDS KEY HOLD" gives a window: "2 Return 0.5" holds Return from 2 up to,
		// not including, 2.5. The key must be one of the KeyCode names, and a malformed line
		// throws.
		var keys = Console.In.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
			.Select(l => l.Split(' ')).Select(k => (at: float.Parse(k[0]), key: Enum.Parse<KeyCode>(k[1]), until: float.Parse(k[0]) + float.Parse(k[2]))).ToArray();
		// This is set before Build, because ResolutionFixer picks the screen size as it wakes; the
		// tests show 1440 by 900 giving 1366 by 768.
		Screen.currentResolution = new Resolution { width = 1440, height = 900 };
		Bar bar = Bar.Build();
		do
		{
			// Each key is held from its SECONDS for HOLD seconds.
			float now = (Time.frameCount + 1) / (float)Engine.FramesPerSecond;
			foreach (KeyCode key in new[] { KeyCode.Return, KeyCode.Space, KeyCode.Escape })
			{
				// Holding a key that is already held records no new press, so GetKeyDown is true
				// only on the first frame of each window.
				if (keys.Any(k => k.key == key && now >= k.at && now < k.until))
					Input.Hold(key);
				else
					Input.Release(key);
			}
			Engine.Frame();
			// After the first frame every active component has had Start and Update.
			if (Time.frameCount == 1)
				Console.WriteLine("screen {0}x{1}, viewport camera rect {2}", Screen.width, Screen.height, bar.viewport.camera.rect);
			// Every 60 frames, one clock second.
			if (Time.frameCount % Engine.FramesPerSecond == 0)
				Console.WriteLine(Report(bar));
		} while (!Engine.quit && !(bar.music.drums.isPlaying && MusicManager.CurrentTime > HardcodedEvents.EndGame));
		Console.WriteLine(Engine.quit ? "quit" : "end of game");
	}

	/// <summary>
	/// One line of what a player would see; eyes reads 0 when EyeState was never set.
	/// </summary>
	static string Report(Bar bar)
	{
		IntroManager intro = bar.intro;
		string shown = string.Join(" ", new[] { intro.introTexture, intro.GameMask, intro.TopMask, intro.credits }.Where(g => g.activeSelf).Select(g => g.name));
		int jazz = intro.jazzCharacters.Count(g => g.activeSelf);
		string talking = string.Join(", ", new[] { bar.barman, bar.murderer, bar.bountyHunter }.Where(c => c.face.isTalking).Select(c => c.name));
		string shownPanels = string.Join("; ", new[] { bar.killerPanel, bar.bountyHunterPanel, bar.murderer.panel, bar.bountyHunter.panel }
			.Select(p => string.Format("{0} {1} at ({2:0}, {3:0})", p.name, p.GetComponent<UITexture>().mainTexture?.name ?? "-", p.transform.position.x, p.transform.position.y)));
		return string.Format("clock {0:0} music {1:0.0} | prompts enter {2:0.00} space {3:0.00} | shown: {4} jazz {5}/3 | bartender x {6:0.00} faces {7} parallax {8:0.00} eyes {9} | talking: {10} | {11} | volumes MURDER {12:0.00} COOL {13:0.00} murderer {14:0.00} hunter {15:0.00} | top camera x {16:0.00} size {17:0.00}, bottom panel scale {18:0.00}",
			Time.time, MusicManager.CurrentTime, intro.enterButton.alpha, intro.spaceButton.alpha, shown, jazz,
			bar.bartender.transform.position.x, bar.top.moveLeft ? "murderer" : "bounty hunter", bar.parallax.range, bar.barman.face.eyes.GetInteger("EyeState"),
			talking, shownPanels, bar.barman.tracks[0].source.volume, bar.barman.tracks[1].source.volume,
			bar.murderer.tracks[0].source.volume, bar.bountyHunter.tracks[0].source.volume,
			bar.top.transform.position.x, bar.top.cam.orthographicSize, bar.panels.BottomPanel.transform.localScale.x);
	}
}

/*
 * Drives the bartender from keyboard input timed against the music clock. Space flips the facing
 * side, and Return makes the character talk and shows timed art panel events for that side. Update
 * also slides the parallax, walks within walkRange and sets the eye state. All methods share
 * moveLeft and one active event per side.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bartender : MonoBehaviour
{
		[SerializeField]
		private ParallaxManager parallax;
		[SerializeField]
		private CameraView cameraView;

		[SerializeField]
		private MusicCharacter character;

		[SerializeField]
		private SpriteRenderer sprite;
		private Vector3 baseScale;
	
		[SerializeField]
		private Transform spriteBottom;
		private Vector3 baseScaleBottom;
	
		[SerializeField]
		private float transitionSpeed = 5f;
		[SerializeField]
		private float walkSpeed = 1f;
		[SerializeField]
		private Vector2 walkRange = new Vector2(-7, 7);
	
		[SerializeField]
		private bool moveLeft;

		[SerializeField]
		private MusicCharacter murderer;
		[SerializeField]
		private MusicCharacter bountyHunter;
	
		public List<ArtPanelEvent> killerEvents;
		public List<ArtPanelEvent> bountyHunterEvents;
	
		private ArtPanelEvent killerEvent;
		public ArtPanel killerPanel;
	
		private ArtPanelEvent bountyHunterEvent;
		public ArtPanel bountyHunterPanel;
	
		void Awake()
		{
				cameraView.moveLeft = moveLeft;
				baseScale = sprite.transform.localScale;
				baseScaleBottom = spriteBottom.localScale;
				// Toggle inverts moveLeft, so the serialized value is the opposite of the side
				// faced at start.
				Toggle();
		}

		void Update ()
		{
				bool speakInput = Input.GetKey(KeyCode.Return);
				bool switchInput = Input.GetKeyDown(KeyCode.Space);

				// After ZoomOut both inputs are cleared, so every later branch acts as if no key
				// is held.
				if (MusicManager.CurrentTime > HardcodedEvents.ZoomOut)
				{
						speakInput = false;
						switchInput = false;
				}

				if (switchInput && (MusicManager.CurrentTime > HardcodedEvents.BountyHunter))
				{
						Toggle ();
				}

				if (MusicManager.CurrentTime > HardcodedEvents.CanTalk)
				{
						character.SetActiveTrack(speakInput ? MusicTrackEmotion.MURDER : MusicTrackEmotion.COOL);

						if (speakInput && !character.face.isTalking)
						{
								character.face.StartTalking ();
						}
				}

				if (!speakInput && character.face.isTalking)
				{
						character.face.StopTalking ();
				}

				// Range moves at transitionSpeed per second toward +1 when facing left and toward
				// -1 otherwise. For example, at 5 with 0.02 s frames it steps by 0.1.
				float direction = moveLeft ? transitionSpeed : -transitionSpeed;
				parallax.range = Mathf.Clamp (parallax.range + direction * Time.deltaTime, -1, 1);
			
				float movementRange = moveLeft ? walkRange.x : walkRange.y;
				// X steps toward the facing side's bound and is then clamped into walkRange, so a
				// start outside the range snaps back in.
				transform.position = new Vector3(Mathf.Clamp(Mathf.MoveTowards (transform.position.x, movementRange, walkSpeed * Time.deltaTime), walkRange.x, walkRange.y), transform.position.y, transform.position.z);

				UpdateEvents ();
			
				// Checked in order, so ZoomOut, then Reveal, win over the Boring look, which only
				// holds for 10 units of CurrentTime after its mark.
				if (MusicManager.CurrentTime > HardcodedEvents.ZoomOut)
				{
						character.face.eyes.SetInteger("EyeState", 0);
				}
				else if (MusicManager.CurrentTime > HardcodedEvents.Reveal)
				{
						character.face.eyes.SetInteger ("EyeState", 1);
				}
				else if (MusicManager.CurrentTime > HardcodedEvents.Boring
				     && MusicManager.CurrentTime < HardcodedEvents.Boring + 10)
				{
						character.face.eyes.SetInteger("EyeState", 2);
				}
				else
				{
						character.face.eyes.SetInteger("EyeState", 0);
				}
		}

		void UpdateEvents()
		{
				// Captured before the loop, so an event started this frame is first checked for
				// stopping on the next frame.
				ArtPanelEvent check = moveLeft ? killerEvent : bountyHunterEvent;

				if (Input.GetKey(KeyCode.Return) && MusicManager.CurrentTime < HardcodedEvents.ZoomOut)
				{
						List<ArtPanelEvent> events = moveLeft ? killerEvents : bountyHunterEvents;
						foreach (ArtPanelEvent e in events)
						{
								// At most one event starts per frame, the first unplayed one whose
								// start has passed. Because played stays set, each event shows
								// once.
								if (!e.played && e.startTime < MusicManager.CurrentTime)
								{	// Play
										ArtPanel panel = moveLeft ? killerPanel : bountyHunterPanel;
										panel.GetComponent<UITexture>().mainTexture = e.texture;
										panel.Enter.PlayForward();
								
										if (moveLeft)
												killerEvent = e;
										else
												bountyHunterEvent = e;
								
										e.played = true;
										break;
								}
						}
				}

				if (check != null)
				{	// Stop texture as needed
						if (check.dontTalk)
								character.face.StopTalking ();

						// Fires only when stopTime lies in (PrevTime, CurrentTime], so the exit
						// plays once.
						if (check.stopTime > MusicManager.PrevTime && check.stopTime <= MusicManager.CurrentTime)
								EndCurrentEvent ();
				}
		}

		void EndCurrentEvent()
		{
				if (moveLeft)
				{
						if (killerPanel != null)
								killerPanel.Exit.PlayForward ();
						killerEvent = null;
				}
				else
				{
						if (bountyHunterPanel != null)
								bountyHunterPanel.Exit.PlayForward ();
						bountyHunterEvent = null;
				}
		}
	
		void Toggle()
		{
				// Runs before the flip, so it is the outgoing side's panel that exits.
				EndCurrentEvent ();
				moveLeft = !moveLeft;
				cameraView.moveLeft = moveLeft;
		
				sprite.transform.localScale = new Vector3(moveLeft ? baseScale.x : -baseScale.x, baseScale.y, baseScale.z);
				spriteBottom.localScale = new Vector3(moveLeft ? baseScaleBottom.x : -baseScaleBottom.x, baseScaleBottom.y, baseScaleBottom.z);
		
				bountyHunter.enabled = !moveLeft;
				murderer.enabled = moveLeft;
		}
}

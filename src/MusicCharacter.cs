/*
 * Drives one character in step with the music clock. Each frame it shows the first unplayed panel
 * event whose startTime has passed, sets the face's brow mood and talking state, and ends the
 * event in the frame its stopTime is crossed. Two characters linked through other take turns
 * talking by checking other.face.ActionDuration against the two thresholds. MusicManager calls
 * InitializeTracks once and SetActiveTrack every frame to fade this character's tracks.
 */
using UnityEngine;

public enum MusicTrackEmotion{ Happy, Neutral, Sad, Angry, None, MURDER, COOL }

[System.Serializable]
public class MusicTrack
{
	public MusicTrackEmotion emotion;
	public AudioSource source;
	
	[Range(0.0f,1.0f)]
	public float targetVolume;
}

[System.Serializable]
public class ArtPanelEvent
{
	public Texture texture; // image to show
	public float startTime, stopTime;
	public FacialExpression expression;
	public bool dontTalk;
	
	/// <summary>
	/// Not serialized, so it starts false each run and is set once the event has been shown.
	/// </summary>
	[System.NonSerialized]
	public bool played;
}

[System.Serializable]
public class FacialExpression
{
	public string mood = string.Empty;
}

public class MusicCharacter : MonoBehaviour
{	
	public bool isBartender;
	
	public System.Collections.Generic.List<MusicTrack> tracks;
	public System.Collections.Generic.List<ArtPanelEvent> panelEvents;

	public float volumeLerpSpeed = 4f, stopTalkingThreshold = 1.5f, startTalkingThreshold = 0.5f;
	
	public ArtPanel panel;
	private ArtPanelEvent currentEvent;
	
	public FaceController face;
	public MusicCharacter other;
	
	public Camera colorCam;
	public Color backgroundColor;
	public float colorLerpSpeed;
	
	void Awake()
	{
	}
	
	void OnEnable(){
		// Drops events that already ended or were played, so enabling the character mid-song does
		// not replay them.
		panelEvents.RemoveAll(p=>p.stopTime < MusicManager.CurrentTime || p.played);
	}
	
	void OnDisable(){
		if(currentEvent != null){
			EndCurrentEvent();			
		}
	}
	
	void Update()
	{
		if(isBartender){
			return;
		}
		colorCam.backgroundColor = Color.Lerp(colorCam.backgroundColor, backgroundColor, colorLerpSpeed * Time.deltaTime);
		
		// if this character and the other are talking at the same time, this one should stop
		if( other != null ){
			if(face.isTalking){
				// This character falls silent only after the other has talked longer than
				// stopTalkingThreshold; it speaks again only after the other has been silent
				// longer than startTalkingThreshold and the current event allows talking.
				if(other.face.isTalking && other.face.ActionDuration > stopTalkingThreshold){
					face.StopTalking();
				}				
			}else if(!other.face.isTalking && other.face.ActionDuration > startTalkingThreshold && currentEvent != null && !currentEvent.dontTalk){
				face.StartTalking();
			}
		}
		// After the zoom-out cue a talking character stops and its panel exits.
		if(MusicManager.CurrentTime > HardcodedEvents.ZoomOut){
			if(face.isTalking){
				face.StopTalking();
				EndCurrentEvent();
			}
		}
		
		// The break starts at most one event per frame; another overdue event starts on a
		// following frame.
		foreach(ArtPanelEvent e in panelEvents){
			if(!e.played && e.startTime < MusicManager.CurrentTime){
				panel.GetComponent<UITexture>().mainTexture = e.texture;
				panel.Enter.PlayForward();
				
				currentEvent = e;
				
				currentEvent.played = true;
				
				if(currentEvent.expression.mood != string.Empty){
					face.SetBrowMood(currentEvent.expression.mood);
				}
				
				if(!currentEvent.dontTalk){
					face.StartTalking();
				}
				
				break;
			}
		}
		
		if(currentEvent != null){
			// event should stop talking if it's flagged as dontTalk
			if(currentEvent.dontTalk){
				face.StopTalking();
			}
			
			// Checking stopTime against both PrevTime and CurrentTime ends the event once, in the
			// frame whose time step crosses it.
			if(currentEvent.stopTime > MusicManager.PrevTime && currentEvent.stopTime <= MusicManager.CurrentTime){
				EndCurrentEvent();
			}
		}
	}
	
	void EndCurrentEvent(){
		if(panel != null){
			panel.Exit.PlayForward();
		}
		currentEvent = null;
	}
	
	public void InitializeTracks(){
		tracks.ForEach(delegate (MusicTrack track) {
			// All tracks start playing together and silent; SetActiveTrack later changes only
			// their volumes.
			track.source.volume = 0.0f;
			track.source.Play();
		});
	}
	
	public void SetActiveTrack( MusicTrackEmotion emotion ){
		tracks.ForEach(delegate (MusicTrack track) {
			var targetVol = 0.0f;
			if(track.emotion == emotion){
				targetVol = track.targetVolume;
			}
			// Each call moves the volume volumeLerpSpeed times deltaTime of the way to the target,
			// e.g. 4 times 0.02 s is 8 percent per frame, so it must run every frame to converge.
			track.source.volume = Mathf.Lerp( track.source.volume, targetVol, volumeLerpSpeed * Time.deltaTime );
		});
	}
}

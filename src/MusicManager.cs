/*
 * Owns the music clock. InitializeMusic starts every character's tracks plus drums and bass and
 * records the start moment; Update then publishes CurrentTime and the previous frame's time as
 * statics, and gives each non-bartender the Neutral track while it is enabled and talking,
 * otherwise None.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicManager : MonoBehaviour
{
	public List<MusicCharacter> characters;
	public AudioSource drums, bass;
	
	public static float CurrentTime{ get; private set; }
	public static float PrevTime{ get; private set; }

	private float startTime;
	
	void Awake()
	{
		PrevTime = 0.0f;
		CurrentTime = 0.0f;
	}
	
	void Start(){
		
	}
	
	// initialize music volumes to zero to avoid pop sounds, then play for the game time
	public void InitializeMusic(){
		foreach(MusicCharacter c in characters){
			c.InitializeTracks();
		}
		drums.Play();
		bass.Play();
		startTime = Time.realtimeSinceStartup;
	}
		
	void Update()
	{
		PrevTime = CurrentTime;
		CurrentTime = Time.realtimeSinceStartup - startTime;
		
		foreach(MusicCharacter c in characters){
			if(!c.isBartender){
				if( c.enabled && c.face.isTalking ){
					c.SetActiveTrack( MusicTrackEmotion.Neutral );
				}else{
					c.SetActiveTrack( MusicTrackEmotion.None );
				}
			}
		}
	}
}

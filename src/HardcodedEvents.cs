/*
 * Holds the music-time cue points that other scripts compare against MusicManager.CurrentTime.
 * Awake stores the component in a static field so the static properties can read the values set on
 * it.
 */
using UnityEngine;

public class HardcodedEvents : MonoBehaviour
{
	private static HardcodedEvents _instance;
	
	public float FadeInGame      =   3f;
	public float PlayerCanTalk   =  20f;
	public float EnterBountyHunter= 32f;
	public float BoringConvo     =  50f;
	public float KillerReveal    =  95f;
	public float EndZoomOut      = 107f;
	public float FadeOutGame     = 112f;
	public float EndOfGame       = 120f;
	
	/// <summary>
	/// Each static property reads through _instance, so it fails if read before any HardcodedEvents
	/// has run Awake.
	/// </summary>
	public static float CanTalk        { get { return _instance.PlayerCanTalk;    } }
	public static float BountyHunter   { get { return _instance.EnterBountyHunter;} }
	public static float Reveal         { get { return _instance.KillerReveal;     } }
	public static float Boring         { get { return _instance.BoringConvo;      } }
	public static float ZoomOut        { get { return _instance.EndZoomOut; } }
	public static float FadeOut        { get { return _instance.FadeOutGame; } }
	public static float EndGame        { get { return _instance.EndOfGame; } }
	
	void Awake(){
		// If several instances exist, the last one to wake is the one the properties read.
		_instance = this; 
	}
}

/*
 * Plays screen-wide transitions through a static instance set in Awake. FadeIn and FadeOut run the
 * fade tween forward or in reverse, and ZoomOut scales the three panels and sets both camera views
 * to zoom out. A flag lets each action happen at most once, which is why Update can call ZoomOut
 * every frame after the cue.
 */
using UnityEngine;
public class PanelManager : MonoBehaviour
{
	private static PanelManager _instance;
	
	public TweenAlpha fadePanel;
	public TweenScale LeftPanel, RightPanel, BottomPanel;
	public CameraView topScreen, bottomScreen;
	private bool fadedIn, zoomedOut, fadedOut;

	void Awake(){
		_instance = this;
	}
	
	public static void FadeIn(){
		if(!_instance.fadedIn){
			_instance.fadePanel.PlayForward();
			_instance.fadedIn = true;
		}
	}
	public static void FadeOut(){
		if(!_instance.fadedOut){
			_instance.fadePanel.PlayReverse();
			_instance.fadedOut = true;
		}
	}
	public static void ZoomOut(){
		if(!_instance.zoomedOut){
			_instance.LeftPanel.PlayForward();
			_instance.RightPanel.PlayForward();
			_instance.BottomPanel.PlayForward();
		
			_instance.topScreen.zoomOut = true;
			_instance.bottomScreen.zoomOut = true;
			
			_instance.zoomedOut = true;
		}
	}
	
	void Update(){
		if( MusicManager.CurrentTime > HardcodedEvents.ZoomOut ){
			ZoomOut();
		}
	}
	
}

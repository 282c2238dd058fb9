/*
 * Runs the title screen and intro. The Enter prompt fades in on load, and once it is nearly opaque
 * and Return is pressed, IntroSequence starts the music and steps through timed reveals. From then
 * on, Update polls MusicManager.CurrentTime against HardcodedEvents cues to show the Enter and
 * Space prompts once each and to turn on the game mask and credits after the fade-out cue. Escape
 * quits at any time.
 */
using UnityEngine;
using System.Collections;

public class IntroManager : MonoBehaviour
{
	public float introDelay; // how long to wait until intro text appears
	public GameObject introTexture; // intro text
	public float introDuration;
	public float jazzCharDelay;
	public GameObject jazuTexture;
	public GameObject[] jazzCharacters;
	public float jazzCharSpace;
	public float jazzCharDuration;
	public float gameMaskDelay;
	public float topMaskDelay;
	public GameObject GameMask, TopMask;
	bool started;
	public UITexture enterButton, spaceButton;
	public float buttonFadeSpeed = 2f;
	bool enterShown, spaceShown;
	public MusicManager music;
	
	public GameObject credits ;
	
	void Awake(){	
		// With float.MaxValue as the limit, the title prompt stays up until Return is held.
		StartCoroutine(ShowButton(enterButton, KeyCode.Return, float.MaxValue));	
	}
	
	void Update(){
		if( Input.GetKeyDown(KeyCode.Escape) ){
			Application.Quit();
		}
	
		if( !started ){
			// The alpha check keeps Return from starting the intro while the prompt is still
			// fading in.
			if( enterButton.alpha > 0.95f && Input.GetKeyDown(KeyCode.Return) ){
				StartCoroutine( IntroSequence() );
				started = true;
			}
		}else{
			if( MusicManager.CurrentTime > HardcodedEvents.FadeOut ){
				GameMask.SetActive(true);
			}
			// The shown flags stop these checks, which stay true every later frame, from starting
			// a new coroutine each frame.
			if(!enterShown && MusicManager.CurrentTime  > HardcodedEvents.CanTalk){
				StartCoroutine(ShowButton(enterButton, KeyCode.Return, 5f));
				enterShown = true;
			}
			if(!spaceShown && MusicManager.CurrentTime > HardcodedEvents.BountyHunter){
				StartCoroutine(ShowButton(spaceButton, KeyCode.Space, 5f));
				spaceShown = true;
			}
			if( MusicManager.CurrentTime > HardcodedEvents.FadeOut ){
				credits.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Lerping toward a target slows as it nears it, so each fade stops at a 0.95 or 0.05 threshold
	/// and then snaps to 1 or 0; between the fades it waits until the key is held or maxDuration
	/// seconds pass.
	/// </summary>
	IEnumerator ShowButton(UITexture button, KeyCode key, float maxDuration){
		while(button.alpha < 0.95f){
			button.alpha = Mathf.Lerp(button.alpha, 1f, buttonFadeSpeed * Time.deltaTime);
			yield return null;
		}
		button.alpha = 1f;
		float timer = 0.0f;
		while(!Input.GetKey(key) && timer < maxDuration){
			yield return null;
			timer += Time.deltaTime;
		}
		while(button.alpha > 0.05f){
			button.alpha = Mathf.Lerp(button.alpha, 0f, buttonFadeSpeed * Time.deltaTime);
			yield return null;
		}
		button.alpha = 0f;
	} 
	
	IEnumerator IntroSequence(){
		music.InitializeMusic();
		
		yield return new WaitForSeconds(introDelay);		
		introTexture.SetActive(true);
				
		yield return new WaitForSeconds(introDuration);
		introTexture.SetActive(false);
			
		yield return new WaitForSeconds(jazzCharDelay);
		for(int i = 0; i < jazzCharacters.Length; i ++){
			jazzCharacters[i].SetActive(false);
			// No wait follows the last character, so the jazzCharDuration wait starts right after
			// it.
			if(i != jazzCharacters.Length - 1 ){
				yield return new WaitForSeconds(jazzCharSpace);
			}
		}
		
		yield return new WaitForSeconds(jazzCharDuration);		
		for(int i = 0; i < jazzCharacters.Length; i++){
			jazzCharacters[i].SetActive(true);		
		}
		
		yield return new WaitForSeconds(gameMaskDelay);
		GameMask.SetActive(false);
		jazuTexture.SetActive(false);
		
		yield return new WaitForSeconds(topMaskDelay);
		TopMask.SetActive(false);		
	}
}

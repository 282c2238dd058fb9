/*
 * On Awake, applies the widest listed resolution whose width does not exceed the monitor's,
 * keeping the current fullscreen setting.
 */
using UnityEngine;

public class ResolutionFixer : MonoBehaviour 
{	
	[SerializeField] private Vector2 foundResolution;
	
	readonly Resolution[] PotentialResolutions = new Resolution[]
	{
		new Resolution{width = 640, height = 360},
		new Resolution{width = 854, height = 480},
		new Resolution{width = 950, height = 540},
		new Resolution{width = 1024, height = 576},
		new Resolution{width = 1280, height = 720},
		new Resolution{width = 1366, height = 768},
		new Resolution{width = 1600, height = 900},
		new Resolution{width = 1920, height = 1080}
	};
	
	void Awake () 
	{
		Resolution bestResolution = Screen.currentResolution;
		for(int i = 0; i < PotentialResolutions.Length; i ++){
			// The first wider entry ends the search, e.g. a 1440-wide screen stops at 1600 and
			// takes 1366x768; under 640 wide gets 640x360, and 1920 or wider never breaks and
			// keeps the current resolution.
			if(Screen.currentResolution.width < PotentialResolutions[i].width){
				
				
				if(i == 0){
					bestResolution = PotentialResolutions[0];
				}else{
					bestResolution = PotentialResolutions[i - 1];
				}
				break;
			}
		}
		foundResolution = new Vector2(bestResolution.width, bestResolution.height);
		Screen.SetResolution(bestResolution.width, bestResolution.height, Screen.fullScreen);
	}
}

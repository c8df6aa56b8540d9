/*
 * Responds to a pause-menu button click according to its flags: it resumes play and hides the
 * menu, reloads the current level, or shows an ad and heads to "Menu", with both scene changes
 * passing through the "Loading" scene.
 */
using UnityEngine;

public class PauseButtons : MonoBehaviour
{
	public bool isResume;
	public GameObject[] MainContents;
	public GameObject PauseMenu;
	public GameObject fullScreenAd;
	public bool isRestart;
	public bool isExit;
	
	void Start ()
	{
		fullScreenAd = GameObject.Find ("Interstitial Ad");
	}

	void OnClick()
	{
			if(isResume)
			{
				for(int i = 0; i < MainContents.Length; i ++)
				{
					MainContents[i].SetActive(true);
				}

				Time.timeScale = 1;
				AudioListener.pause = false;
				PauseMenu.SetActive(false);
			}
			if(isRestart)
			{
				Time.timeScale = 1;
				AudioListener.pause = false;
				// The scene to reach is saved under "NextLevel" before "Loading" opens.
				PlayerPrefs.SetString("NextLevel", Application.loadedLevelName);
					Application.LoadLevel("Loading");
			}
			
			if(isExit)
			{fullScreenAd.SendMessage ("ShowBanner");
				Time.timeScale = 1;
				AudioListener.pause = false;
				PlayerPrefs.SetString("NextLevel", "Menu");
					Application.LoadLevel("Loading");
			}
	}
}

/*
 * Tracks the player in a four-rider race. Each frame it ranks the player by comparing waypoint
 * indices from the three AI bikes and the player's MotoBike_01, and advances a race timer. OnGUI
 * draws the HUD, pause menu and finish screens, scaled from a 1280x800 layout. Lap and checkpoint
 * counts come in through Getlaps and GetCheckpoits. At lap 5, Update hides the HUD, starts Finish
 * and calls AddPoints; after 1.2 seconds Finish sets FinishDone, which switches OnGUI from the
 * finish banner to the results table.
 */
using System;
using UnityEngine;
using System.Collections;
[Serializable]
public class myPosition : MonoBehaviour {
	public string AdMobID = "YOUR_ADMOB_ID";
	public GameObject AdMobManager;
    /// <summary>
    /// Elapsed race time in milliseconds, updated only while start is true; AddPoints compares it
    /// against the stored "MyScore".
    /// </summary>
    public int TimeMiliSec;
	public GameObject PlayService;
	public int Position;
	public int myLap;
	public int myCheckpoints;
	public GameObject[] Bikes;
	public int Bike1Dist;
	public int Bike2Dist;
	public int Bike3Dist;
	public int myBikeDist;
	/// <summary>
	/// Reference resolution for every Rect below; OnGUI scales by screen size over these, so a
	/// 1920x1200 screen gives a scale of 1.5 on both axes.
	/// </summary>
	private float native_width = 1280;
	private float native_height = 800;
	public Rect r1 = new Rect(0,0,0,0);
	public Rect r2 = new Rect(0,0,0,0);
	public Rect r3 = new Rect(0,0,0,0);
	public Rect r4 = new Rect(0,0,0,0);
	public Rect r5 = new Rect(0,0,0,0);
	public GUISkin mySkin;
	public string[] Names;
	public Texture2D PosTex;
	public Rect PosR = new Rect(0,0,0,0);
	public Texture2D LapsTex;
	public Rect LapsR = new Rect(0,0,0,0);
	public Texture2D Speedometer;
	public Rect SMR = new Rect(0,0,0,0);
	public GUIStyle PauseStyle;
	public Rect PauseButtonR = new Rect(0,0,0,0);
	public bool show  = true;
	public int min;
	public int sec;
	public int fraction;
	public float timecount;
	
	public float starttime = 0;
	public string timeCounter = "";
	public bool start;
	
	public Texture2D FinishTex;
	public Rect FinishR = new Rect(0,0,0,0);
	public bool FinishDone;
	[System.NonSerialized]
	public static bool isDone;
	public Rect StatsR = new Rect(0,0,0,0);
	public Texture2D StatsTex;
	public Rect Pos1R = new Rect(0,0,0,0);
	public Rect Pos2R = new Rect(0,0,0,0);
	public Rect Pos3R = new Rect(0,0,0,0);
	public Rect Pos4R = new Rect(0,0,0,0);
	public Rect myRect = new Rect(0,0,0,0);
	public Rect SpeedR = new Rect(0,0,0,0);
	public Texture2D SpeedTex;
	public Rect RestartR = new Rect(0,0,0,0);
	public GUIStyle RestartStyle;
	public Rect ContinueR = new Rect(0,0,0,0);
	public GUIStyle ContinueStyle;
	public Texture2D PausedTex;
	public bool showPause;
	public Rect ResumeR = new Rect(0,0,0,0);
	public GUIStyle ResumeStyle;
	public Rect Restart2R = new Rect(0,0,0,0);
	public GUIStyle Restart2Style;
	public Rect MainMenuR = new Rect(0,0,0,0);
	public GUIStyle MainMenuStyle;
	public Rect QuitR = new Rect(0,0,0,0);
	public GUIStyle QuitStyle;
	public int TotalMoney;
	public int TotalXP;
	[System.NonSerialized]
	public static int[] myXp;
	[System.NonSerialized]
	public static int[] myMoney;
	/// <summary>
	/// Guards AddPoints, because Update calls it on every frame once myLap reaches 5.
	/// </summary>
	public bool once = true;
	public virtual void  Awake (){
}
	/// <summary>
	/// Bikes must already hold at least three slots; the three AI bikes are found by object name.
	/// </summary>
	public virtual void  Start (){
		TotalXP = PlayerPrefs.GetInt("XP");
		
		TotalMoney = PlayerPrefs.GetInt("Credits");
		StartCoroutine(startTime());
		Bikes[0] = GameObject.Find("MotoEnemy_A");
		Bikes[1] = GameObject.Find("MotoEnemy_B");
		Bikes[2] = GameObject.Find("MotoEnemy_C");
		isDone = false;
		FinishDone = false;
		AdMobManager = GameObject.Find("AdMobManager");
		PlayService = GameObject.Find("PlayServices");
	}
	
	
	public virtual void  Update (){
		if(Application.platform == RuntimePlatform.Android){
			// The Escape key (the Android back button) pauses exactly as the on-screen pause
			// button does, except once the results table is showing.
			if(Input.GetKeyDown(KeyCode.Escape) && !FinishDone){
				Camera.main.SendMessage("Click", "");
			    AudioListener.pause = true;
			    isDone = true; 
	    	    // With timeScale at 0, Time.time stops advancing, so the race timer freezes while
	    	    // paused.
	    	    Time.timeScale = 0;
	    	    Camera.main.GetComponent<BlurEffect>().enabled = true;
	    	    showPause = true;
	    	    show = false;
			}
		}
		
		// A higher waypoint index is treated as further along the track.
		Bike1Dist = Bikes[0].GetComponent<AI_Bike>().myWayPoint;
		Bike2Dist = Bikes[1].GetComponent<AI_Bike>().myWayPoint;
		Bike3Dist = Bikes[2].GetComponent<AI_Bike>().myWayPoint;
		myBikeDist = gameObject.GetComponent<MotoBike_01>().myWayPoint;
		// Ranking stops at lap 5, so Position keeps its last value for the rewards and the results
		// table.
		if(myLap < 5){
		// The tests run in this order and a later match overwrites an earlier one; when no test
		// matches, Position keeps its previous value.
		// Ahead of at least one rider is third, of at least two second, whatever order the riders
		// are in.
		if(myBikeDist > Bike1Dist || myBikeDist > Bike2Dist || myBikeDist > Bike3Dist)
			Position = 3;
		// Example: my index 10 against 12, 8 and 9 sets 3 on the first test and 2 here; neither
		// later test matches, so Position is 2.
		if(myBikeDist > Bike2Dist && (myBikeDist > Bike1Dist || myBikeDist > Bike3Dist) || myBikeDist > Bike1Dist && myBikeDist > Bike3Dist)
			Position = 2;
		if(myBikeDist > Bike1Dist)
			if( myBikeDist > Bike2Dist)
					if(myBikeDist  > Bike3Dist)			
						Position = 1;
		if(myBikeDist < Bike3Dist)
			if(myBikeDist < Bike2Dist)
				if(myBikeDist < Bike1Dist)
					Position = 4;
		}
		// myRect selects the results-table row where the player's time is drawn.
		if(Position == 1){
			myRect = Pos1R;
		}
		
		if(Position == 2){
			myRect = Pos2R;
		}
		
		if(Position == 3){
			myRect = Pos3R;
		}
		
		if(Position == 4){
			myRect = Pos4R;
		}
		
		if(start == true){
		// Example: timecount 75.46 gives min 1, sec 15, fraction 4 (tenths), TimeMiliSec 75460 and
		// "01:15:04".
		timecount = Time.time - starttime;
	    min       = (int) Mathf.Floor(timecount / 60);
        sec       = (int) timecount % 60;
       	fraction  = (int)(timecount * 10) % 10;
        TimeMiliSec = (int)(timecount * 1000);
        timeCounter =  String.Format ("{0:00}:{1:00}:{2:00}", min, sec, fraction);
		}
		
		// This stays true on later frames, so a new Finish coroutine starts and "Auto" is sent on
		// every frame after finishing.
		if(myLap == 5){
			show = false;
			StartCoroutine(Finish());
			AddPoints();
			gameObject.SendMessage("Auto");
		}
	}
	public virtual void  OnGUI (){
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		
		// Every Rect is laid out in 1280x800 units and stretched to the real screen by this
		// matrix.
		GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (rx, ry, 1));
		if(show == true){
		GUI.DrawTexture(PosR,PosTex,ScaleMode.ScaleToFit,true,0);
		GUI.Label(r1,Position.ToString() + "/4",mySkin.customStyles[2]);
		GUI.DrawTexture(LapsR,LapsTex,ScaleMode.ScaleToFit,true,0);
		GUI.Label(r2,myCheckpoints.ToString(),mySkin.customStyles[3]);
		GUI.Label(r3,myLap.ToString() + "/4",mySkin.customStyles[4]);
		GUI.DrawTexture(SMR,Speedometer,ScaleMode.ScaleToFit,true,0);
		GUI.DrawTexture(SpeedR,SpeedTex,ScaleMode.ScaleToFit,true,0);
		GUI.Label(r4,MotoBike_01.mySpeed.ToString(),mySkin.customStyles[2]);
		if (GUI.Button(PauseButtonR,"",PauseStyle)) {
			Camera.main.SendMessage("Click");
			AudioListener.pause = true;
			isDone = true; 
			Time.timeScale = 0;
			Camera.main.GetComponent<BlurEffect>().enabled = true;
			showPause = true;
			show = false;
		}
		GUI.Label(r5,timeCounter,mySkin.customStyles[5]);
		}

		// Resume undoes each pause step. Restart reloads the current scene. Main Menu shows an ad
		// before loading "Menu".
		if(showPause == true){
			GUI.DrawTexture(StatsR,PausedTex,ScaleMode.ScaleToFit,true,0);
				if (GUI.Button(ResumeR,"",ResumeStyle)) {
					AudioListener.pause = false;
					Camera.main.SendMessage("Click");
	    			Time.timeScale = 1;
	    			isDone = false;
	    			Camera.main.GetComponent<BlurEffect>().enabled = false;
	    			show = true;
	    			showPause = false;
				}
			if (GUI.Button(Restart2R,"",Restart2Style)) {
				AudioListener.pause = false;
				Camera.main.SendMessage("Click");
				Time.timeScale = 1;
	    		isDone = false;
				Application.LoadLevel(Application.loadedLevel);

    		}
			if (GUI.Button(MainMenuR,"",MainMenuStyle)) {
				AudioListener.pause = false;
				AdMobManager.SendMessage("ShowAd");
				Camera.main.SendMessage("Click");
				Time.timeScale = 1;
				Application.LoadLevel("Menu");
			}
			
		}
		
		// Between the lap-5 frame and Finish setting FinishDone, the banner shows and the timer
		// stops updating, so this frame's time is the final one.
		if(show == false){
		if(FinishDone == false)
		{
		 	if(showPause == false){
		GUI.DrawTexture(FinishR,FinishTex,ScaleMode.ScaleToFit,true,0);
		start = false;
		 	}
		} else {
			GUI.DrawTexture(StatsR,StatsTex,ScaleMode.ScaleToFit,true,0);
			GUI.Label(myRect,"You\t\t\t\t\t" + timeCounter,mySkin.customStyles[6]);
			if(myRect == Pos1R){
				// Random.Range with integers excludes its maximum, so these always pick Names[0],
				// Names[2] and Names[4]; Names needs at least five entries.
				GUI.Label(Pos2R,Names[UnityEngine.Random.Range(0,1)],mySkin.customStyles[6]);
				GUI.Label(Pos3R,Names[UnityEngine.Random.Range(2,3)],mySkin.customStyles[6]);
				GUI.Label(Pos4R,Names[UnityEngine.Random.Range(4,5)],mySkin.customStyles[6]);
			}
			if(myRect == Pos2R){
				GUI.Label(Pos1R,Names[UnityEngine.Random.Range(0,1)],mySkin.customStyles[6]);
				GUI.Label(Pos3R,Names[UnityEngine.Random.Range(2,3)],mySkin.customStyles[6]);
				GUI.Label(Pos4R,Names[UnityEngine.Random.Range(4,5)],mySkin.customStyles[6]);
			}
			if(myRect == Pos3R){
				GUI.Label(Pos1R,Names[UnityEngine.Random.Range(0,1)],mySkin.customStyles[6]);
				GUI.Label(Pos2R,Names[UnityEngine.Random.Range(2,3)],mySkin.customStyles[6]);
				GUI.Label(Pos4R,Names[UnityEngine.Random.Range(4,5)],mySkin.customStyles[6]);
			}
			if(myRect == Pos4R){
				GUI.Label(Pos1R,Names[UnityEngine.Random.Range(0,1)],mySkin.customStyles[6]);
				GUI.Label(Pos2R,Names[UnityEngine.Random.Range(2,3)],mySkin.customStyles[6]);
				GUI.Label(Pos3R,Names[UnityEngine.Random.Range(4,5)],mySkin.customStyles[6]);
			}
		if (GUI.Button(RestartR,"",RestartStyle)) {
			Camera.main.SendMessage("Click");
			isDone = false;
			Application.LoadLevel(Application.loadedLevel);
		}
		if (GUI.Button(ContinueR,"",ContinueStyle)) {
			Camera.main.SendMessage("Click");
			isDone = false;
			Application.LoadLevel("Menu");
		}
		}
	}
}
	/// <summary>
	/// Sets the checkpoint count shown on the HUD.
	/// </summary>
	public virtual void  GetCheckpoits ( int Val  ){
		myCheckpoints = Val;
    }
    
	/// <summary>
	/// The lap count drives both the ranking cutoff and the finish at 5.
	/// </summary>
	public virtual void  Getlaps ( int Val  ){
		myLap = Val;
    }
	
	/// <summary>
	/// Runs a four-second countdown before timing starts. WaitForSeconds uses scaled time, so a
	/// pause during the countdown delays the start.
	/// </summary>
	public virtual IEnumerator  startTime (){
		yield return new WaitForSeconds(4);
		starttime = Time.time;
		start = true;
	}		

	/// <summary>
	/// After 1.2 seconds it mutes this object's audio and sets FinishDone, which also blocks the
	/// Escape pause.
	/// </summary>
	public virtual IEnumerator  Finish (){
		yield return new WaitForSeconds(1.2f);
		GetComponent<AudioSource>().mute = true;
		FinishDone = true;
		isDone = true;
	}	
	/// <summary>
	/// Position 1 earns myXp[0] and myMoney[0] plus the "UnlockStarter" message, and positions 2
	/// and 3 earn their own entries. Fourth place earns nothing, but its time is still checked
	/// against the best score.
	/// </summary>
	public virtual void  AddPoints (){
		if(once == true){
		if(Position == 1){
			TotalXP = TotalXP + myXp[0];
			TotalMoney = TotalMoney +  myMoney[0];
			PlayerPrefs.SetInt("XP",TotalXP);
			PlayerPrefs.SetInt("Credits",TotalMoney);
			PlayService.SendMessage("UnlockStarter");
		}
		
		if(Position == 2){
			TotalXP = TotalXP + myXp[1];
			TotalMoney = TotalMoney +  myMoney[1];
			PlayerPrefs.SetInt("XP",TotalXP);
			PlayerPrefs.SetInt("Credits",TotalMoney);
		}
		
		if(Position == 3){
			TotalXP = TotalXP + myXp[2];
			TotalMoney = TotalMoney +  myMoney[2];
			PlayerPrefs.SetInt("XP",TotalXP);
			PlayerPrefs.SetInt("Credits",TotalMoney);
		}
		if(PlayerPrefs.HasKey("MyScore")){
			int tempScore = PlayerPrefs.GetInt("MyScore");
			// A lower time is better: it is submitted and stored when it is lower than or equal to
			// the stored one.
			if(TimeMiliSec <= tempScore){
				PlayService.SendMessage("SubmitScores",TimeMiliSec);
				PlayerPrefs.SetInt("MyScore",TimeMiliSec);
			}
		}else {
			PlayService.SendMessage("SubmitScores",TimeMiliSec);
			PlayerPrefs.SetInt("MyScore",TimeMiliSec);
		}
		}
		// Cleared outside the guard, so every later call skips the rewards and the score check.
		once = false;
	}
	public virtual void  ShowAd (){
	}
	public virtual void Main (){
	}
}

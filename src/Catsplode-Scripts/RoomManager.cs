/*
 * Runs a time-attack round. It counts down the timer, gathers floor hits from objects into combos,
 * banks them into the score and draws the HUD and end screen. ObjHitFloor adds an object's points
 * to tempScore, raises scoreMultiplier and restarts a half-second comboTimer. When that timer runs
 * out, Update adds tempScore times the multiplier to score and clears the combo. When the round
 * timer reaches zero, Update freezes time, banks any open combo, frees the cursor and sets
 * gameOver, which SwatPaw also reads.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class TimeAttackInfo
{
	/// <summary>
	/// Counts down in seconds and is changed in place during play.
	/// </summary>
	public float gameTimer = 120;
	public int targetScore = 10000;
	public int silverLevel = 25000;
	public int goldLevel = 35000;
}

[System.Serializable]
public class CatOpsInfo
{
	public int goal;
	public float volume;
}

[System.Serializable]
public class RoomManager : MonoBehaviour
{
	public string version;
	public gameTypeNames gameType;
	public TimeAttackInfo TimeAttack = new TimeAttackInfo();
	public CatOpsInfo CatOps = new CatOpsInfo();
	int score = 0;
	float scoreMultiplier;
	float comboTimer;
	int tempScore;
	string tempObjList = string.Empty;
	GameObject[] objects;
	int objectsHit;
	UnityScript.Lang.Array objectsList = new UnityScript.Lang.Array();
	
	public GUIStyle timerStyle;
	public GUIStyle objHitStyle;
	public GUIStyle tickerStyle;
	public GUIStyle buttonStyle;
	
	string[] hitVerbList = new string[] { "Swatted down", "Knocked over", "Beat down", "Smashed", "Smacked down" };
	
	string timerDisplay;
	string tickerDisplay;
	float textTimer = -1;
	
	public bool gameOver = false;
	
	public virtual void Start()
	{
		// Collects every object tagged PhysObj at the start of the scene.
		objects = GameObject.FindGameObjectsWithTag("PhysObj");
		objectsHit = 0;
		switch (gameType)
		{
			case gameTypeNames.TimeAttack:
			tickerDisplay = string.Empty;
			timerDisplay = "Time: " + getTimeString(TimeAttack.gameTimer);
			break;
			case gameTypeNames.CatOps:
			break;
		}
		// Time.timeScale persists across scene loads, so without this a new round after a game
		// over would start frozen.
		Time.timeScale = 1;
	}
	
		public virtual void Update()
	{
		// Pressing any swat button recaptures the cursor during play.
		if (Input.GetButtonDown("Swat1") || Input.GetButtonDown("Swat2") || Input.GetButtonDown("Swat3"))
		if (!Screen.lockCursor && !gameOver)
		{
			Screen.lockCursor = true;
		}
		
		switch (gameType)
		{
			case gameTypeNames.TimeAttack:
			if (gameOver == false)
			{
				if (comboTimer > 0)
				{
					comboTimer -= Time.deltaTime;
				}
				else
				{
					comboTimer = 0;
					// Two 100-point objects in one window give tempScore 200 and multiplier 2, so
					// 400 is banked.
					score = (int)(score + (scoreMultiplier * tempScore));
					tempScore = 0;
					scoreMultiplier = 0;
					tempObjList = string.Empty;
					tickerDisplay = string.Empty;
				}
				if (TimeAttack.gameTimer <= 0)
				{
					Time.timeScale = 0;
					timerDisplay = "Time: 0:00";
					//Start game over sequence
					score = (int)(score + (scoreMultiplier * tempScore));
					Screen.lockCursor = false;
					Screen.showCursor = true;
					gameOver = true;
				}
				else
				{
					// Clamped at 0 so the display never shows negative time.
					TimeAttack.gameTimer = Mathf.Max(TimeAttack.gameTimer - Time.deltaTime, 0);
					timerDisplay = "Time: " + getTimeString(TimeAttack.gameTimer);
				}
			}
			break;
			case gameTypeNames.CatOps:
			break;
		}
		// Quitting with Escape only applies to standalone desktop players.
		if (Input.GetKeyDown("escape"))
		{
			if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.LinuxPlayer)
			Application.Quit();
		}
	}
	
	//Obj hit floor should:
	//Increase score by obj point value
	//Increase multiplier by 1
	//Display things at bottom of screen
		public virtual void  ObjHitFloor(string name, int points)
	{
		// Each hit restarts the window, so a chain lasts as long as each hit comes within 0.5 s of
		// the one before.
		comboTimer = .5f;
		objectsHit++;
		objectsList.push(name);
		if (comboTimer > 0)
		{
			tempScore += points;
			scoreMultiplier += 1;
		}
		

		
		UpdateGUI(name);
	}
	
		public virtual void OnGUI()
	{
		GUI.Label(new Rect(16, 16, 200, 40), "Version: " + version, tickerStyle);
		
		if (!gameOver)
		{
			GUI.Label(new Rect(Screen.width / 2 - 250, 32, 500, 60), timerDisplay, timerStyle);
			
			// The n0 format adds group separators and drops decimals, so 12345 shows as 12,345 in
			// an English culture.
			GUI.Label(new Rect(Screen.width / 2 - 200, 96, 400, 50), score.ToString("n0"), objHitStyle);
			
			GUI.Label(new Rect(Screen.width / 2 - 400, Screen.height - 100, 800, 100), tickerDisplay, tickerStyle);
		}
		else
		{
			// Win or lose depends only on reaching targetScore.
			if (score >= TimeAttack.targetScore)
			{
				GUI.Label(new Rect(Screen.width / 2 - 250, Screen.height / 2 - Screen.height / 4, 500, 60), "You Win!", timerStyle);
			}
			else
			{
				GUI.Label(new Rect(Screen.width / 2 - 250, Screen.height / 2 - Screen.height / 4, 500, 60), "You Lose...", timerStyle);
			}
				
			
			GUI.Label(new Rect(Screen.width / 2 - 400, Screen.height / 2, 800, 60), "Score: " + score.ToString("n0"), timerStyle);
			
			
			
			if (GUI.Button(new Rect(Screen.width / 2 - 150, Screen.height / 2 + Screen.height / 4, 300, 100), "Play Again?"))
			{
				Application.LoadLevel(0);
			}
		}
		
		
	}
	
	//Should update the screen's score list and multiplier text
		public virtual void  UpdateGUI(string name)
	{
		// Joins names with " + "; the first name of a combo goes in alone.
		tempObjList = (tempObjList != string.Empty) ? (tempObjList + " + " + name) : name ;
		
		// For example, the ticker reads "200 x 2" above "Cup + Plate".
		tickerDisplay = tempScore.ToString("n0") + " x " + scoreMultiplier + "\n" + tempObjList;
	}
	
		public virtual string getTimeString(float t)
	{
		// For t = 75.5, minutes is 1 and seconds is 15.5, shown as 01:15.50.
		int minutes = (int)((t % 3600) / 60);
		float seconds = t % 60;
		return minutes.ToString("00") + ":" + seconds.ToString("00.00");
	}
	
	public virtual void  Main()
	{
	}
}

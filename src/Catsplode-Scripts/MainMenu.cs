/*
 * Draws the title menu with legacy immediate-mode GUI: a logo box, a description, a Start button
 * and a credit line, all laid out from the current screen size each frame. Start locks the cursor
 * and loads scene index 1, and Escape quits only on desktop standalone players.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour
{
	//Based off: http://forum.unity3d.com/threads/14020-Building-a-Main-Menu-System
	public Texture2D logo;
	public GUIStyle titleStyle;
	public GUIStyle buttonStyle;
	public GUIStyle descStyle;
	public GUIStyle titleInfoStyle;
	
		public virtual void  Update()
	{
		if (Input.GetKeyDown("escape"))
		{
			if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.LinuxPlayer)
			Application.Quit();
		}
	}
	
		public virtual void  OnGUI()
	{
		// The box is 800 wide and centered, so its x is half the screen width minus 400.
		GUI.Box(new Rect(Screen.width / 2 - 400, 10, 800, 400), logo, titleStyle);
		
		GUI.Label(new Rect(Screen.width / 2 - 400, Screen.height / 2, 800, 150), "You are a cat. Swat stuff onto the floor. \n2 minute time limit. Get 100,000 points.", descStyle);
		
		if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 150, 200, 100), "Start"))
		{
			Screen.lockCursor = true;
			Application.LoadLevel(1);
		}
		
		GUI.Label(new Rect(0 + 8, Screen.height - 32, 600, 32), "Game currently in development by Sam Example (@samdev). More info at www.game.example.", titleInfoStyle);
	}
	
	
		public virtual void  Main()
	{
	}
	
	
}

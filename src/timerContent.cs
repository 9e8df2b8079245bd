/*
 * Runs a one-hour cooldown on a reward button. Set stores the current local date and time in
 * PlayerPrefs along with a timerReward flag of 1. timerActivate, or Start when the flag is already
 * 1, rebuilds that start time and calls checkTime every second. checkTime shows the time remaining
 * and, once it runs out, shows the button again, hides the timer, stops polling and clears the
 * flag. Set has to run before timerActivate because both use the same keys.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class timerContent : MonoBehaviour {
	
	public GameObject ActiveButton;
	public GameObject TimerObj;
	public Text textTimer;

	
	private int hour;
	private int minutes;
	private int seconds;
	/// <summary>
	/// Length of the cooldown in seconds; 60*60 is one hour.
	/// </summary>
	public int secondsLeft = 60*60;
	private DateTime dt;
	private DateTime dt2;
	public static bool enabledTimer = false;

	public static timerContent Instance = null;

	void Start () {
		Instance = this;
		if (PlayerPrefs.GetInt("timerReward",0)==1)
		{
			
		ActiveButton.SetActive(false);
		TimerObj.SetActive(true);
		dt = new DateTime(PlayerPrefs.GetInt("yr"),
				PlayerPrefs.GetInt("mh"),
				PlayerPrefs.GetInt("dy"),
				PlayerPrefs.GetInt("hr"),
				PlayerPrefs.GetInt("me"),
				PlayerPrefs.GetInt("sd"));

		dt2 = DateTime.Now;
		hour = (int)(dt2 - dt).TotalHours;
		minutes = (int)((dt2 - dt).TotalMinutes - 60 * hour);
		seconds = (int)((dt2 - dt).TotalSeconds - 60 * minutes);
			
		InvokeRepeating("checkTime", 0.0F, 1.0F);  
		}
		
		
	}
	
	void checkTime()
	{
		dt2 = DateTime.Now;
		hour = (int)(dt2 - dt).TotalHours;
		minutes = (int)((dt2 - dt).TotalMinutes - 60*hour);
		seconds = (int)((dt2 - dt).TotalSeconds - 60*hour*60 - 60* minutes);
		// Remaining seconds are the cooldown length minus the whole seconds elapsed since the
		// stored start time.
		int timer = secondsLeft - (int)(dt2 - dt).TotalSeconds;
		if(timer > 0)
		{
			// Example: timer 3725 gives HH 1, MM 125/60 = 2 and SS 3725-3600-120 = 5. The display
			// reads "1:2:5" with no zero padding.
			int HH = timer/3600;
			int MM = (timer%3600)/60;
			int SS = timer-HH*3600-MM*60;
			textTimer.text = HH+":"+MM+":"+SS;
		}
		else
		{
			textTimer.enabled = false;
			ActiveButton.SetActive(true);
			TimerObj.SetActive(false);
			// Stops the repeating checkTime call, so the countdown ends here until timerActivate
			// starts it again.
			CancelInvoke();
			PlayerPrefs.SetInt("timerReward",0);
			PlayerPrefs.Save();
		}
	}
	
	public void Set()
	{
		PlayerPrefs.SetInt("yr", DateTime.Now.Year);
		PlayerPrefs.SetInt("mh", DateTime.Now.Month);
		PlayerPrefs.SetInt("dy", DateTime.Now.Day);
		PlayerPrefs.SetInt("hr", DateTime.Now.Hour);
		PlayerPrefs.SetInt("me", DateTime.Now.Minute);
		PlayerPrefs.SetInt("sd", DateTime.Now.Second);
		PlayerPrefs.SetInt("timerReward", 1);
		PlayerPrefs.Save();
		
		
	}
	
	public void timerActivate()
	{
		ActiveButton.SetActive(false);
		TimerObj.SetActive(true);
		textTimer.enabled = true;
		dt = new DateTime(PlayerPrefs.GetInt("yr"),
		                  PlayerPrefs.GetInt("mh"),
		                  PlayerPrefs.GetInt("dy"),
		                  PlayerPrefs.GetInt("hr"),
		                  PlayerPrefs.GetInt("me"),
		                  PlayerPrefs.GetInt("sd"));
		
		dt2 = DateTime.Now;
		hour = (int)(dt2 - dt).TotalHours;
		minutes = (int)((dt2 - dt).TotalMinutes - 60 * hour);
		seconds = (int)((dt2 - dt).TotalSeconds - 60 * minutes);
		
		InvokeRepeating("checkTime", 0.0F, 1.0F);  
	}
	
}

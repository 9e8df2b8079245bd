/*
 * Measures seconds since a start time held in the static startDate and in the HourInitialized
 * preference. The first Awake reuses a stored start if one exists, otherwise records the current
 * time. Once secWritten is set, later Awakes keep the in-memory start and write it back. Both
 * static methods return the elapsed time rounded to whole seconds as text and delete the stored
 * key.
 */
using UnityEngine;
using System;

public class SecondsSpent : MonoBehaviour {
	
	static DateTime startDate;
	static DateTime today;

	public static bool secWritten; 
	
	void Awake () {
		print("SEC Before " + secWritten);
		SetStartDate ();
		print("SEC  after" + secWritten);
	}
	
	void SetStartDate() {
		if (!secWritten){
			if (!PlayerPrefs.HasKey("HourInitialized")){
				startDate = DateTime.Now;
				PlayerPrefs.SetString("HourInitialized", startDate.ToString());
				secWritten = true;
			}else{
				startDate = Convert.ToDateTime(PlayerPrefs.GetString("HourInitialized"));
			}
		}else{
			// Later loads keep the session's start and store it again.
			PlayerPrefs.SetString("HourInitialized", startDate.ToString());
			secWritten = true;
		}
	}
	
	public static string GetSecondsPassed() {
		today = DateTime.Now;
		TimeSpan _span = today.Subtract(startDate);
		double _seconds = _span.TotalSeconds;
		PlayerPrefs.DeleteKey("HourInitialized");
		print (_seconds.ToString("0"));
		return _seconds.ToString("0");
	}

	public static string SetStart () {
		today = DateTime.Now;
		TimeSpan _span = today.Subtract(startDate);
		double _seconds = _span.TotalSeconds;
		PlayerPrefs.DeleteKey("HourInitialized");
		print (_seconds.ToString("0"));
		return _seconds.ToString("0");
	}
}

using UnityEngine;
using System;

/// <summary>
/// Tracks the time since the first launch, stored under the HourInitialized key.
/// </summary>
public class HoursSpent : MonoBehaviour {
		
    private static DateTime startDate;
    private static DateTime today;
	
    void Start()   {
        SetStartDate();
    }
    /*
     если не задано время создания игрока, берем текущую дату и сохраняем ее
    */
    void SetStartDate()   {
        if(PlayerPrefs.HasKey("HourInitialized")){  
            // Parsed with the current culture, so it relies on the same culture format it was
            // saved in.
            startDate = Convert.ToDateTime(PlayerPrefs.GetString("HourInitialized"));
			}else{
            startDate = DateTime.Now;
            PlayerPrefs.SetString("HourInitialized", startDate.ToString());
			}
	}
	
	/*
	    метод, возвращающий пройденное время в часах
	*/
	public static string GetHoursPassed()   {
		today = DateTime.Now;
		TimeSpan span = today.Subtract(startDate);
		Double totalHours = span.TotalHours;		
		
        // Rounded to whole hours, e.g. 2.6 hours becomes "3".
        return totalHours.ToString("0");
	}
}

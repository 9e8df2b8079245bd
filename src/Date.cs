using System;
using UnityEngine;

/// <summary>
/// Dates kept in PlayerPrefs as DateTime.ToString, read back with Convert.ToDateTime.
/// </summary>
public static class Date {

	/// <summary>
	/// Starts the energy refill clock now.
	/// </summary>
	public static void SetTimeAnchor () {
		PlayerPrefs.SetString("TimeAnchor", DateTime.Now.ToString());
	}

	/// <summary>
	/// Whole days since the last visit, which then becomes now. The first call gives "0".
	/// </summary>
	public static string GetDaysPassed () {
		DateTime now = DateTime.Now;
		DateTime last = PlayerPrefs.HasKey("LastVisit") ? Convert.ToDateTime(PlayerPrefs.GetString("LastVisit")) : now;
		PlayerPrefs.SetString("LastVisit", now.ToString());
		return ((int)now.Subtract(last).TotalDays).ToString();
	}
}

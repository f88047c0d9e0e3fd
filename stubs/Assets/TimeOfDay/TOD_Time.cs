// Stand-in for the Time of Day sky asset: TOD_Time, which advances the sky's hour with game time while ProgressTime is on.
using System;
using UnityEngine;

/// <summary>
/// Advances the hour of the sky on the same object (else the sky instance) in Update, one full day
/// every DayLengthInMinutes of scaled game time; past midnight the hour wraps and the date moves
/// on a day.
/// </summary>
public class TOD_Time : MonoBehaviour
{
	public bool ProgressTime = true;
	const float DayLengthInMinutes = 30f;

	void Update()
	{
		if (!ProgressTime)
		{
			return;
		}
		TOD_Sky sky = GetComponent<TOD_Sky>();
		if (sky == null)
		{
			sky = TOD_Sky.Instance;
		}
		if (sky == null)
		{
			return;
		}
		TOD_CycleParameters cycle = sky.Cycle;
		cycle.Hour += Time.deltaTime * 24f / (DayLengthInMinutes * 60f);
		while (cycle.Hour >= 24f)
		{
			cycle.Hour -= 24f;
			NextDay(cycle);
		}
	}

	static void NextDay(TOD_CycleParameters cycle)
	{
		int year = Mathf.Clamp(cycle.Year, 1, 9998);
		int month = Mathf.Clamp(cycle.Month, 1, 12);
		int day = Mathf.Clamp(cycle.Day, 1, DateTime.DaysInMonth(year, month));
		DateTime next = new DateTime(year, month, day).AddDays(1);
		cycle.Year = next.Year;
		cycle.Month = next.Month;
		cycle.Day = next.Day;
	}
}

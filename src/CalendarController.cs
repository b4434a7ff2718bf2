using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The day picker of the results tab; its popup is child 0 and steps the day from today. date is
/// the day as the results path takes fromDate and toDate: its local midnight in milliseconds since
/// 1970, "####" printing the whole number without separators.
/// </summary>
public class CalendarController : MonoBehaviour
{
    public Text dayTxt;
    public string date;

    DateTime day = DateTime.Today;

    void Start()
    {
        ChangeDay(0);
    }

    public void ChangeDay(int days)
    {
        day = day.AddDays(days);
        date = (day - new DateTime(1970, 1, 1)).TotalMilliseconds.ToString("####");
        dayTxt.text = day.ToString("dd-MM-yyyy");
    }
}

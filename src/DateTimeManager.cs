/*
 * Computes the next weekly leaderboard reset in UTC and logs the time left every second. Start
 * calls setResetDate, which sets resetDate once and then starts the repeating countdown. resetDate
 * is not recomputed after that.
 */
using UnityEngine;
using System;

public class DateTimeManager : MonoBehaviour {
	
	private DateTime currentDate;
	private DateTime resetDate;
	
	private TimeSpan resetCountdown;
	
	// Use this for initialization
	void Start () {
		
		setResetDate();
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
		
	}
	
	
	/// <summary>
	/// The countdown is resetDate minus the current UTC time, recomputed and logged once a second.
	/// </summary>
	void leaderboardResetCountDown(){
		
		currentDate = DateTime.UtcNow;
		resetCountdown = resetDate.Subtract(currentDate); 

		Debug.Log("Resetting in: "+resetCountdown.Days+" days "+resetCountdown.Hours+" Hours "+resetCountdown.Minutes+" minutes "+resetCountdown.Seconds+" seconds");
		
	}
	
	/// <summary>
	/// Logs the countdown from the last leaderboardResetCountDown call without recomputing it.
	/// </summary>
	void updateCountDownDisplay(){
		
		Debug.Log("Resetting in: "+resetCountdown.Days+" days "+resetCountdown.Hours+" Hours "+resetCountdown.Minutes+" minutes "+resetCountdown.Seconds+" seconds");
		
	}
	
	void setResetDate(){
		
		resetCountdown = new TimeSpan(0,0,0,0);
		
		currentDate = DateTime.UtcNow;
		Debug.Log("Current Date: "+currentDate.ToString());      
		
		Debug.Log("Current Day: "+currentDate.DayOfWeek);
		resetDate = new DateTime(0,DateTimeKind.Utc);
		
		resetDate = DateTime.UtcNow;
	
	
	// Adds days to reach Saturday: 5 on Monday down to 1 on Friday, 0 on Saturday and 6 on Sunday.
	// Both branches of each inner check add the same amount.
	if(currentDate.DayOfWeek == DayOfWeek.Monday){
			if(currentDate.Second == 0 && currentDate.Minute == 0){
				resetDate = resetDate.AddDays(5.0);				
			}else{
				resetDate = resetDate.AddDays(5.0);	
			}
		}else if(currentDate.DayOfWeek == DayOfWeek.Tuesday){
			if(currentDate.Second == 0 && currentDate.Minute == 0){
				resetDate = resetDate.AddDays(4.0);				
			}else{
				resetDate = resetDate.AddDays(4.0);	
			}
		}else if(currentDate.DayOfWeek == DayOfWeek.Wednesday){
			if(currentDate.Second == 0 && currentDate.Minute == 0){
				resetDate = resetDate.AddDays(3.0);				
			}else{
				resetDate = resetDate.AddDays(3.0);	
			}
		}else if(currentDate.DayOfWeek == DayOfWeek.Thursday){
			if(currentDate.Second == 0 && currentDate.Minute == 0){
				resetDate = resetDate.AddDays(2.0);				
			}else{
				resetDate = resetDate.AddDays(2.0);	
			}
		}else if(currentDate.DayOfWeek == DayOfWeek.Friday){
			if(currentDate.Second == 0 && currentDate.Minute == 0){
				resetDate = resetDate.AddDays(1.0);				
			}else{
				resetDate = resetDate.AddDays(1.0);	
			}
		}else if(currentDate.DayOfWeek == DayOfWeek.Saturday){
			if(currentDate.Second == 0 && currentDate.Minute == 0){
				resetDate = resetDate.AddDays(0.0);				
			}else{
				resetDate = resetDate.AddDays(0.0);	
			}
		}else if(currentDate.DayOfWeek == DayOfWeek.Sunday){
			if(currentDate.Second == 0 && currentDate.Minute == 0){
				resetDate = resetDate.AddDays(6.0);				
			}else{
				resetDate = resetDate.AddDays(6.0);	
			}
		}
		
		
		// The hour, minute and second steps carry the time to the next midnight. Example:
		// Wednesday 14:20:30 plus 3 days is Saturday 14:20:30; adding 9 h gives 23:20:30, 39 min
		// gives 23:59:30, and 30 s gives Sunday 00:00:00.
		if(currentDate.Minute == 0) {
			resetDate = resetDate.AddHours(24 - currentDate.Hour - 1);
		}else{
			resetDate = resetDate.AddHours(24 - currentDate.Hour - 1);
		}
		
		if(currentDate.Second == 0) {
			resetDate = resetDate.AddMinutes(60 - currentDate.Minute - 1);
		}else{
			resetDate = resetDate.AddMinutes(60 - currentDate.Minute - 1);
		}
		
		// At 0 seconds this adds a full minute, which carries the hour and minute steps to the
		// same midnight as at any other time.
		resetDate = resetDate.AddSeconds(60 - currentDate.Second);
		
		
		Debug.Log("Reset Date:"+resetDate.ToString());
		
		
		InvokeRepeating("leaderboardResetCountDown", 0.0f, 1.0f);

		
	}
	
	
}

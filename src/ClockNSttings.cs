/*
 * Rounds the configured timer to hundredths at start, formats it as a minutes-and-seconds string,
 * and prints both values to the console.
 */
using UnityEngine;

public class ClockNSttings : MonoBehaviour 
{

	public float GameMainmainTimer = 134.92f;
    public float totalTime ;   
    public string displayTime;

    void Start()
    {
        // Multiplying by 100, rounding and dividing keeps two decimals, so 134.924 becomes 134.92.
        totalTime = (Mathf.Round(GameMainmainTimer * 100) / 100);
        print("rounded Time: " + totalTime);
		displayTime = SecondsToDisplayTime(totalTime);
		print ("Time = " + displayTime);


	}


	public string SecondsToDisplayTime(float timeInSeconds)
    {
      
		float timeInMinutes = 0;
		float SecRemainder = 0;
		string displayedTime = ("0:00.00");


		if (timeInSeconds >= 60) {
			// For example, 134.92 s is 2.2487 minutes: the whole part gives 2 minutes, and the
			// fraction times 60 gives about 14.92 seconds, shown as "02:14.92".
			timeInMinutes = timeInSeconds /60;
			int intMinutes = (int)timeInMinutes;

			float  remainder = timeInMinutes - intMinutes;  
			SecRemainder = remainder * 60;

			// Seconds under ten get a leading zero, e.g. 62 s gives "01:02".
			float shownSec = Mathf.Round(SecRemainder * 100) / 100;
			string secText = (shownSec < 10 ? "0" : "") + shownSec;
			if (intMinutes >= 10) displayedTime = ("" + intMinutes + ":" + secText);
			else displayedTime = ("0" + intMinutes + ":" + secText);
			
		
		} else  if (timeInSeconds >= 3600) { // One houe or greater
			print("Time >= 1 hour");
		} else {	//Display time in Seconds only
			// Under a minute the raw seconds follow "0:", with an extra zero below ten, so 5.5
			// gives "0:05.5".
			if (timeInSeconds >= 10) displayedTime = ("0:" + timeInSeconds);
			else displayedTime = ("0:0" + timeInSeconds);
		}

		return displayedTime;
	}
}

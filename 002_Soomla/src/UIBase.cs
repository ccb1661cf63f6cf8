/*
 * Formats the time left in a round as minutes and two-digit seconds.
 */
using UnityEngine;

public class UIBase : MonoBehaviour
{
    protected string GetTimeLeftString(double timePassed)
    {
        double timeLeft = GMDeathMatch.TotalRoundTime - timePassed;
        // Example: 100 seconds passed leaves 140, shown as 2:20.
        int minutes = Mathf.FloorToInt((float)timeLeft / 60);
        int seconds = Mathf.FloorToInt((float)timeLeft) % 60;

        return minutes.ToString() + ":" + seconds.ToString("00");
    }
}

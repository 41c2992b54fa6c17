using System.Collections;
using UnityEngine;

/// <summary>
/// Part of the example, not of the game: no script of the game yields WaitForRealTime, so this
/// component lets a typed command stop game time and wait on the real-time clock.
/// </summary>
public class RealTimeWait : MonoBehaviour
{
    public void pauseFor(float seconds)
    {
        Time.timeScale = 0;
        StartCoroutine(resume(seconds));
    }

    IEnumerator resume(float seconds)
    {
        yield return new WaitForRealTime(seconds);
        Debug.Log("WaitForRealTime: resumed at real time " + Time.realtimeSinceStartup + ", game time " + Time.time);
        Time.timeScale = 1;
    }
}

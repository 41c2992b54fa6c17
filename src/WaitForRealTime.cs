using UnityEngine;
 
/// <summary>
/// Isto é um CustomYieldInstruction: calcula quanto tempo já esperou.
/// Para esperar 2 segundos de verdade ignorando o Timescale
/// "yield return new WaitForRealTime(2f);"
/// http://docs.unity3d.com/ScriptReference/CustomYieldInstruction.html
/// </summary>
public class WaitForRealTime : CustomYieldInstruction
{
    private float waitTime;
 
    /// <summary>
    /// Holds the deadline on the real-time clock, so waits still end while Time.timeScale is 0.
    /// </summary>
    public WaitForRealTime(float time){
       waitTime = Time.realtimeSinceStartup + time;
    }
 
    public override bool keepWaiting
    {
        get
        {
            return Time.realtimeSinceStartup < waitTime;
        } 
    }

}

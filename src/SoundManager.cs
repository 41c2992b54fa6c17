using UnityEngine;

/// <summary>
/// The sound settings, read from PlayerPrefs: volume 1 and not muted while never set.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static string soundVolumeKey = "soundVolumeKey";
    public static string soundMutedKey = "soundMutedKey";

    public static float GetSoundVolume()
    {
        return PlayerPrefs.GetFloat(soundVolumeKey, 1f);
    }

    public static bool GetSoundMuted()
    {
        return PlayerPrefs.GetInt(soundMutedKey, 0) == 1;
    }
}

/*
 * Keeps the first object with this script alive across scene loads and destroys any later copy,
 * tracked by a static flag.
 */
using UnityEngine;

public class DoNotDestroyOnLoad : MonoBehaviour
{


    private static bool created = false;

    void Awake()
    {
        // Prevent duplicated hero
        if (!created) {
            DontDestroyOnLoad(this.gameObject);
            created = true;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}

/*
 * Same single-survivor rule as DoNotDestroyOnLoad, but with its own static flag, so it guards a
 * separate object.
 */
using UnityEngine;

public class DoNotDestroyOnLoad2 : MonoBehaviour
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

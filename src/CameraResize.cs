/*
 * Widens an orthographic camera's view on screens narrower than 1024x576 (16:9). At start it
 * compares the screen's aspect with that target and, if the ratio is below 1, divides
 * orthographicSize by it.
 */
using UnityEngine;

public class CameraResize : MonoBehaviour
{
    private           float currWidth    = 0f,
                  currHeight     = 0f,
                  factorWidth    = 0f,
                  factorHeight   = 0f;
   [Header("только для ортографик камеры")]
    public float factor = 0f;
    private           float targetWidth  = 1024f,
                  targetHeight = 576f;

    // Start is called before the first frame update
    void Start()
    {
        currWidth = Screen.width;
        currHeight = Screen.height;
        factorWidth = currWidth / targetWidth;
        factorHeight = currHeight / targetHeight;

        // Example: 1080x1920 gives 1.0547 / 3.333 ≈ 0.316, so the size grows about 3.16 times; a
        // factor of 1 or more leaves the camera unchanged.
        factor = factorWidth / factorHeight;
        if (factor < 1f)
        {
            gameObject.GetComponent<Camera>().orthographicSize = gameObject.GetComponent<Camera>().orthographicSize / factor;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

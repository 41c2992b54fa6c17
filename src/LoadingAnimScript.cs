using UnityEngine;

/// <summary>
/// The loading spinner: while turning, rotates about z at a steady speed.
/// </summary>
public class LoadingAnimScript : MonoBehaviour
{
    public float rotateSpeed = 180f;
    bool isRotate = false;

    public void startRotate()
    {
        isRotate = true;
    }

    public void stopRotate()
    {
        isRotate = false;
    }

    void Update()
    {
        if (isRotate)
        {
            transform.Rotate(0, 0, -rotateSpeed * Time.deltaTime);
        }
    }
}

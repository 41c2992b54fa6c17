using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Arrow that launches on spawn and sticks into whatever it first hits.
/// </summary>
public class ArrowScript : MonoBehaviour
{

    public Rigidbody rb;
    bool mayAttach = true;

    public AudioSource audioSource;
    public AudioClip wallClip;
    public AudioClip enemieClip;
    // Start is called before the first frame update
    void Start()
    {
        fire();
    }
    public void fire()
    {
        // Impulse of 15 along the arrow's facing; the speed gained depends on the Rigidbody mass.
        rb.AddForce(transform.forward * 15, ForceMode.Impulse);//запускает шар
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!mayAttach) { return; }
        // Only the first collision counts, so a stuck arrow never hits twice.
        mayAttach = false;
        //// прикрепляем, делая кинематическим и устанавливаем родителя
            rb.isKinematic = true;
            // Turning kinematic and parenting to the hit object makes the arrow move with it.
            transform.parent = collision.transform;
            if (collision.gameObject.CompareTag("hitEnemieTag"))
            {
                collision.gameObject.GetComponent<ArrowHitEnemie>().hitToMe();
                Debug.Log("Destroy Arrow on hitEnemieTag");
                audioSource.volume = SoundManager.GetSoundVolume();
                if (!SoundManager.GetSoundMuted())
                {
                // The arrow is destroyed at once and its new parent, the enemy, is deactivated, so
                // the clip plays at this point rather than from the arrow's own AudioSource.
                AudioSource.PlayClipAtPoint(enemieClip, transform.position, audioSource.volume);
                }
                Destroy(this.gameObject);
            }
            else
            {
                audioSource.volume = SoundManager.GetSoundVolume();
                if (!SoundManager.GetSoundMuted())
                {
                audioSource.PlayOneShot(wallClip);
                }
                // Arrows in walls stay for two seconds and are then removed.
                StartCoroutine(delayForDestroy());
            }
    }

    IEnumerator delayForDestroy()
    {
        yield return new WaitForSeconds(2);
        Debug.Log("Destroy Arrow on delay");
        Destroy(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

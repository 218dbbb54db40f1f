using UnityEngine;

public class ImpactSound : MonoBehaviour
{
    public AudioSource impactSound;
    public float impactSize = 5f;

    private void OnCollisionEnter(Collision collision)
    {


        // if the collision vector is greater than our designated impact size
        if (collision.relativeVelocity.magnitude > impactSize)
        {
            // Only collisions with relative speed above impactSize, default 5, play the sound.
            impactSound.Play();

        }

    }
}

/*
 * Plays the footsteps clip at the object's position when FootStepsAudio is called and on each
 * collision with an object tagged Ground.
 */
using UnityEngine;

public class PlayerSound : MonoBehaviour
{
    public AudioClip footsteps;

    public void FootStepsAudio()
    {
        AudioSource.PlayClipAtPoint(footsteps, transform.position);
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag=="Ground")
        {
            AudioSource.PlayClipAtPoint(footsteps, transform.position);
        }
    }
}

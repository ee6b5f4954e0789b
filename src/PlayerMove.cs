/*
 * Keeps the ground flag that PlayerAnim reads: set on touching an object tagged Ground and cleared
 * when the contact ends.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    public bool isGrounded;

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            isGrounded = true;
        }
    }

    private void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            isGrounded = false;
        }
    }
}

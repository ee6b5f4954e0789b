/*
 * Sets the Animator's jumping flag and speed every frame from the PlayerMove ground flag and the
 * body's horizontal velocity.
 */
using UnityEngine;

public class PlayerAnim : MonoBehaviour
{
    private Animator anim;
    private Rigidbody2D rb;
    private PlayerMove pm;

    void Start()
    {
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        pm = GetComponent<PlayerMove>();
    }

    void Update()
    {
        
        if (pm.isGrounded) 
        {
            anim.SetBool("isJumping", false);
            // Abs gives the same positive speed for moving left or right.
            anim.SetFloat("speed", Mathf.Abs(rb.velocity.x));
        }
        else
        {
            anim.SetFloat("speed", 0);
            anim.SetBool("isJumping", true);  
        }
    }
}

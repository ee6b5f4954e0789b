/*
 * Moves the camera smoothly after the player and keeps it inside a rectangle of world limits set
 * in the Inspector. Awake finds a Player if none is assigned. Each physics step, FixedUpdate moves
 * the camera part of the way toward the player and then clamps the new position to the limits.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class CameraController : MonoBehaviour
{
    [SerializeField] private Transform player;
    [SerializeField]private float sensetivity = 1f;

    [SerializeField] private float leftLimit;
    [SerializeField] private float rightLimit;
    [SerializeField] private float upLimit;
    [SerializeField] private float downLimit;
    private float xSetClamp;
    private float ySetClamp;
    Vector3 pos;

        void Awake ()
    {
        // Uses the first Player object found; if there is none, reading .transform throws.
        if (!player)
            player = FindObjectOfType <Player> ().transform;
    }

        void Start ()
    {
        // Sets the clamp offsets to half the view's world size, from the viewport's lower-left corner and centre.
        SetScreenClampOfset ();
    }

        void SetScreenClampOfset ()
    {
        Vector3 zeroViewPoint = gameObject.GetComponent <Camera> ().ViewportToWorldPoint (new Vector2 ( 0, 0 ));
        Vector3 halfViewPoint = gameObject.GetComponent <Camera> ().ViewportToWorldPoint (new Vector2 ( 0.5f, 0.5f ));
        xSetClamp = halfViewPoint.x - zeroViewPoint.x;
        ySetClamp = halfViewPoint.y - zeroViewPoint.y;
    }

        void FixedUpdate ()
    {
        if (player)
        {
            pos = player.position;
            // A fixed z of -10 keeps the camera in front of the 2D scene instead of taking the
            // player's depth.
            pos.z = -10;
            // Inside FixedUpdate, Time.deltaTime returns the fixed step. With a 0.02 s step and
            // sensitivity 1, the camera covers 2% of the remaining gap on each step.
            transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime*sensetivity);
            // Each axis is held between its two limits, moved inward by xSetClamp or ySetClamp.
            transform.position = new Vector3 ( Mathf.Clamp ( transform.position.x, leftLimit + xSetClamp, rightLimit - xSetClamp ),
                                           Mathf.Clamp ( transform.position.y, downLimit + ySetClamp, upLimit - ySetClamp ), transform.position.z );
        }
    }
        /// <summary>
        /// Draws the limit rectangle in red in the Scene view.
        /// </summary>
        void DrawClamp ()
    {
        Debug.DrawLine ( new Vector2 ( leftLimit + ySetClamp, downLimit ),    //clamp sides
                         new Vector2 ( leftLimit - ySetClamp, upLimit ), Color.red );
        Debug.DrawLine ( new Vector2 ( rightLimit, downLimit ),
                         new Vector2 ( rightLimit, upLimit ), Color.red );
        Debug.DrawLine ( new Vector2 ( leftLimit, upLimit ),
                         new Vector2 ( rightLimit, upLimit ), Color.red );
        Debug.DrawLine ( new Vector2 ( leftLimit, downLimit ),
                         new Vector2 ( rightLimit, downLimit ), Color.red );
    }
}

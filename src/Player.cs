/*
 * Marks the player object so that other code, such as the camera, can find it by type; endGame
 * only logs a message.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private Animator anim;
    
    private void Start()
    {
       
    }

    private void Update()
    {
        
    }

    public void endGame(){
        Debug.Log("end");
    }
}

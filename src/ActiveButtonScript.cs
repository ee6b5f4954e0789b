/*
 * Shows the off sprite at start and switches to the on sprite when the mouse enters; no code here
 * switches it back.
 */
using UnityEngine;

public class ActiveButtonScript : MonoBehaviour
{
    public Sprite on;
    public Sprite off;

    void Start()
    {
        GetComponent<SpriteRenderer>().sprite = off;   
    }

    private void OnMouseEnter() 
    {
        GetComponent<SpriteRenderer>().sprite = on;
    }
}

/*
 * A pickup for the tagged Player. When the player enters its trigger, it takes the first free one
 * of eight inventory slots and places a slot button there. It also records its name in Storage for
 * grading and plays the pickup clip on the player's audio source.
 */
using UnityEngine;

public class Ingredient : MonoBehaviour
{
    private GameObject player;
    private GameObject playerSource;
    public string itemName;
    public AudioClip pickUpClip;
    public AudioSource pickUpSound;
    private Inventory inventory;
    public GameObject slotButton;

    
     private void Start() {
        player = GameObject.FindGameObjectWithTag("Player");
        playerSource = GameObject.FindGameObjectWithTag("PlayerAudioSource");
        inventory = player.GetComponent<Inventory>();
        pickUpSound = playerSource.GetComponent<AudioSource>();
     }
    private void OnTriggerEnter2D(Collider2D collision) {

        if (collision.CompareTag("Player"))
        {
            // The count of 8 must not exceed the length of the isFool and slots arrays.
            for (int i = 0; i < 8; i++)
            {
                if (inventory.isFool[i] == false)
                {
                    inventory.isFool[i] = true;
                    Instantiate(slotButton, inventory.slots[i].transform);
                    Storage.Instance.collectedItems.Add(itemName);
                    pickUpSound.PlayOneShot(pickUpClip);
                    break;
                }
            }
            // Destroyed after any Player contact, even when all eight slots are taken and nothing
            // was recorded.
            Destroy(gameObject);
        }
    }
}

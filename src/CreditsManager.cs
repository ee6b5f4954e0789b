/*
 * Runs the closing dialogue. After a delay the cook speaks first. Each Space press then alternates
 * between the player's and the cook's lists, showing the speaker's bubble and playing that
 * speaker's sounds through AudioManager. Presses are ignored until the current sounds have ended.
 * When the side whose turn it is has no lines left, the dialogue stops and both bubbles hide after
 * 1.2 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CreditsManager : MonoBehaviour
{
    [SerializeField] private GameObject cookSpeechBubble;
    [SerializeField] private GameObject playerSpeechBubble;
    [SerializeField] private Text cookText;
    [SerializeField] private Text playerText;
    [SerializeField] private Phrases cookPhrases;
    [SerializeField] private Phrases playerPhrases;  
    [SerializeField] private float dialogueStartDelay = 2f;

    private int cookPhrasesCounter;
    private int playerPhrasesCounter;
    private bool isDialogueActive;
    /// <summary>
    /// Starts false because DelayDialogue shows the cook's first line, so the first Space press
    /// goes to the player.
    /// </summary>
    private bool isCooksTurn;

    private void Start()
    {
        StartCoroutine(DelayDialogue());
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && isDialogueActive && AudioManager.Instance.IsPhrasePlayingEnded)
        {
            if (isCooksTurn)
            {
                if (cookPhrasesCounter < cookPhrases.Count)
                {
                    playerSpeechBubble.SetActive(false);
                    cookSpeechBubble.SetActive(true);
                    cookText.text = cookPhrases[cookPhrasesCounter++];
                    AudioManager.Instance.PlayCookPhrase();
                }
                else
                {
                    // Ending on either side's turn stops all further input, even if the other side
                    // still has lines.
                    isDialogueActive = false;
                    StartCoroutine(HideSpeechBubbles());
                }

                isCooksTurn = false;
            }
            else
            {
                if (playerPhrasesCounter < playerPhrases.Count)
                {
                    playerSpeechBubble.SetActive(true);
                    cookSpeechBubble.SetActive(false);
                    playerText.text = playerPhrases[playerPhrasesCounter++];
                    AudioManager.Instance.PlayPlayerPhrase();
                }
                else
                {
                    isDialogueActive = false;
                    StartCoroutine(HideSpeechBubbles());
                }
         
                isCooksTurn = true;
            }
        }
    }

    private IEnumerator DelayDialogue()
    {
        yield return new WaitForSeconds(dialogueStartDelay);
        cookSpeechBubble.SetActive(true);
        cookText.text = cookPhrases[cookPhrasesCounter++];
        AudioManager.Instance.PlayCookPhrase();
        isDialogueActive = true;
    }

    private IEnumerator HideSpeechBubbles()
    {
        yield return new WaitForSeconds(1.2f);
        cookSpeechBubble.SetActive(false);
        playerSpeechBubble.SetActive(false);
    }
}

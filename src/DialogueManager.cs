/*
 * Runs the conversation between the cook and a visitor. After a delay the cook speaks first: in
 * scene 1 with a greeting chosen for the visitor, in other scenes with a toast while the dish tab
 * is shown. Each Space press then alternates visitor and cook lines from Visitor.Say and Cook.Say,
 * but only after AudioManager reports that the previous sounds are done. The first empty line from
 * either side ends the talk. The cook's closing words from SayToPlayer replace that line, scene 1
 * briefly shows the ingredients to gather, and the next-scene button appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour
{
    [SerializeField] private GameObject visitorsSpeechBubble;
    [SerializeField] private Text visitorsText;
    [SerializeField] private GameObject cooksSpeechBubble;
    [SerializeField] private Text cooksText;
    [SerializeField] private GameObject nextSceneButton;
    [SerializeField] private GameObject showedIngredients;
    [SerializeField] private GameObject dishTab;
    [SerializeField] private float dialogueStartDelay = 1f;
    [SerializeField] private float showingRecipeToPlayerInterval = 5f;

    private static DialogueManager instance;
    
    private Visitor visitor;
    private string currentShowedPhrase;
    /// <summary>
    /// Starts false because the cook speaks first, so the first Space press gives the visitor's
    /// line.
    /// </summary>
    private bool isCooksTurn;
    private bool isDialogueAcitive;

    public static DialogueManager Instance => instance;
    
    private void Awake()
    {
        instance = this; 
    }

    private void Start()
    {
        visitor = FindObjectOfType<Visitor>();
        StartCoroutine(DelayDialogueStart());
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && AudioManager.Instance.IsPhrasePlayingEnded && isDialogueAcitive)
        {
            if (isCooksTurn)
            {
                currentShowedPhrase = Cook.Instance.Say();
                // Must run before the text is set, because it may replace the empty line with the
                // cook's closing words.
                CheckIfDialogueEnded();
                cooksText.text = currentShowedPhrase;
                visitorsSpeechBubble.SetActive(false);
                cooksSpeechBubble.SetActive(true);
                AudioManager.Instance.PlayCookPhrase();
                isCooksTurn = false;
            }
            else
            {
                currentShowedPhrase = visitor.Say();
                CheckIfDialogueEnded();
                if (isDialogueAcitive)
                {
                    visitorsText.text = currentShowedPhrase;
                    AudioManager.Instance.PlayVisitorPhrase();
                }
                else
                {
                    // The closing words are the cook's, so they go in the cook's bubble, in the cook's voice.
                    cooksText.text = currentShowedPhrase;
                    AudioManager.Instance.PlayCookPhrase();
                }
                visitorsSpeechBubble.SetActive(isDialogueAcitive);
                cooksSpeechBubble.SetActive(!isDialogueAcitive);
                isCooksTurn = true;
            }
        }
    }

    private void CheckIfDialogueEnded()
    {
        // Say marks the end with an empty string, so no dialogue line may be empty.
        if (currentShowedPhrase == "")
        {
            currentShowedPhrase = Cook.Instance.SayToPlayer();
            isDialogueAcitive = false;

            if (SceneManager.GetActiveScene().buildIndex==1)
            {
                StartCoroutine(ShowIngredientsToPlayer());
            }

            if (SceneManager.GetActiveScene().buildIndex == 3)
            {
                dishTab.SetActive(false);

                // For this one visitor, the Visitor's AudioSource plays its assigned clip at
                // normal pitch when the talk ends.
                if (visitor.VisitorName == "Наклз")
                {
                    AudioSource knucklesAudio = visitor.GetComponent<AudioSource>();
                    knucklesAudio.pitch = 1f;
                    knucklesAudio.Play();
                }
            }

            nextSceneButton.SetActive(true);
        }
    }
    
    private IEnumerator DelayDialogueStart()
    {
        yield return new WaitForSeconds(dialogueStartDelay);
        
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            ChooseGreetings();
        }
        else
        {
            // Outside scene 1 the opening line is a fixed toast that names the visitor.
            cooksText.text = "Bon appetit, " + visitor.VisitorName + "!";
            dishTab.SetActive(true);
        }
        
        cooksSpeechBubble.SetActive(true);
        AudioManager.Instance.PlayCookPhrase();
        isDialogueAcitive = true;
    }

    private IEnumerator ShowIngredientsToPlayer()
    {
        showedIngredients.SetActive(true);
        yield return new WaitForSeconds(showingRecipeToPlayerInterval);
        showedIngredients.SetActive(false);
        // After the interval (5 s by default), also hides the cook's bubble that holds the errand.
        cooksSpeechBubble.SetActive(false);
    }
    
    private void ChooseGreetings()
    {
        switch (visitor.VisitorName)
        {
            case "Наклз":
                cooksText.text = "Здарова, " + visitor.VisitorName + "! Как тур по Уганде?";
                break;
            case "Тейлз":
                cooksText.text = "Какие люди! " + visitor.VisitorName + ", привет";
                break;
            case "Доктор Эггман":
                cooksText.text = visitor.VisitorName + " собственной персоной!";
                break;
            case "Дворник":
                cooksText.text = visitor.VisitorName + ", давно не виделись!";
                break;
        }
    }
}

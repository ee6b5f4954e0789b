/*
 * Makes speech sounds for the cook, a visitor or the player by playing random letter clips on that
 * speaker's AudioSource for a fixed time. It also exposes a flag that the dialogue scripts check
 * before a Space press may advance the conversation. Start looks up the audio sources once, in a
 * different way for each kind of scene, so only the speakers present in that scene can be played.
 * All three speakers share the one flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    [SerializeField] private LetterSounds letterSounds;
    [SerializeField] private float phraseDuration = 2f;

    private static AudioManager instance;
    
    private Visitor visitor;
    private AudioSource visitorAudioSource;
    private AudioSource cookAudioSource;
    private AudioSource playerAudioSource;

    /// <summary>
    /// Starts false, so anything that waits on it is blocked until the first phrase has finished.
    /// </summary>
    private bool isPhrasePlayingEnded;

    public static AudioManager Instance => instance;
    public bool IsPhrasePlayingEnded => isPhrasePlayingEnded;

    private void Awake()
    {
        // Set in Awake so that other scripts can reach it from their Start and Update.
        instance = this;
    }
    
    private void Start()
    {
        // Scenes 0 and 4 find the Player and Cook objects by name. Other scenes use a Visitor and
        // Cook.Instance, which Cook sets in Awake, so it is ready by this Start.
        int sceneIndex = SceneManager.GetActiveScene().buildIndex;
        
        if (sceneIndex == 0 || sceneIndex == 4)
        {
            playerAudioSource = GameObject.Find("Player").GetComponent<AudioSource>();
            cookAudioSource = GameObject.Find("Cook").GetComponent<AudioSource>();
        }
        else
        {
          visitor = FindObjectOfType<Visitor>();
          visitorAudioSource = visitor.GetComponent<AudioSource>();
          cookAudioSource = Cook.Instance.GetComponent<AudioSource>();  
        }
    }

    public void PlayCookPhrase()
    {
        isPhrasePlayingEnded = false;
        StartCoroutine(PlaySounds(cookAudioSource));
    }

    public void PlayVisitorPhrase()
    {
        isPhrasePlayingEnded = false;
        StartCoroutine(PlaySounds(visitorAudioSource));
    }

    public void PlayPlayerPhrase()
    {
        isPhrasePlayingEnded = false;
        StartCoroutine(PlaySounds(playerAudioSource));
    }

    private IEnumerator PlaySounds(AudioSource audioSource)
    {
        // The timer adds a fixed 0.1 per step rather than real elapsed time, so the default
        // 2-second duration gives 20 clips, one every 0.1 s.
        float timer = 0;

        while (timer < phraseDuration)
        {
            int randomLetterIndex = Random.Range(0, letterSounds.Count);
            audioSource.PlayOneShot(letterSounds[randomLetterIndex]);
            timer += 0.1f;
            yield return new WaitForSeconds(0.1f);
        }

        isPhrasePlayingEnded = true;
    }
}

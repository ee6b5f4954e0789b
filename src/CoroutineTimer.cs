/*
 * Counts the gathering time down frame by frame in a coroutine and shows it as minutes and
 * seconds. It opens the end panel once the time is gone. In the last 35 seconds it keeps playing a
 * warning clip on the audio source tagged PlayerAudioSource, the same source that Ingredient uses
 * for pickups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class CoroutineTimer : MonoBehaviour
{
    [SerializeField] private float time;
    [SerializeField] Image timerImage;
    [SerializeField] Text timerText;
    [SerializeField] private GameObject TargetObj;
    [SerializeField] private GameObject endPanel;
    private Player _actionTarget;
    private SceneChanger changer;

    //music logic
    [SerializeField] private AudioClip audioClip;
    private AudioSource audioSource;

    float timeLeft;

    IEnumerator StartTimer()
    {
        while (timeLeft > 0)
        {
             timeLeft-= Time.deltaTime;
             UpdateTimeText();  
            yield return null;             
        }
    }

    private void Start() {
        timeLeft = time;
        StartCoroutine(StartTimer());
        _actionTarget = TargetObj.GetComponent<Player>();
        changer = FindObjectOfType<SceneChanger>();

        audioSource = GameObject.FindGameObjectWithTag("PlayerAudioSource").GetComponent<AudioSource>();
    }
    private void Update() {
        // Checked every frame, so the panel is set active again on every frame after the time runs
        // out.
        if(timeLeft<=0)
        {
            endPanel.SetActive(true);
        }
        if(timeLeft<35){
            // Plays again only when the source is silent, so the clip repeats back to back until
            // the scene changes.
            if(!audioSource.isPlaying){
                audioSource.PlayOneShot(audioClip);
            }
        }
    }

   void UpdateTimeText()
    {
        if(timeLeft < 0)
        {
            timeLeft = 0;
        }

        // Example: 95.7 s gives 1 minute and 35 seconds, shown as 01 : 35.
        float minutes = Mathf.FloorToInt(timeLeft/60);
        float seconds = Mathf.FloorToInt(timeLeft % 60);

        timerText.text = string.Format("{0:00} : {1:00}",minutes, seconds); 
    }

    public float timeleft(){
        return timeLeft;
    }
}

/*
 * Each call toggles the controls menu, and opening it plays a player phrase.
 */
using UnityEngine;

public class ControlsMenuManager : MonoBehaviour
{
    [SerializeField] private GameObject controlsMenu;

    private bool isMenuShowed;
    private bool isFirstPlay = true;

    public void SwitchVisibility()
    {
        if (!isMenuShowed)
        {
            controlsMenu.SetActive(true);
            isMenuShowed = true;
            PlaySpeechSound();
        }
        else
        {
            controlsMenu.SetActive(false);
            isMenuShowed = false;
        }
    }

    private void PlaySpeechSound()
    {
        // The first opening plays without checking IsPhrasePlayingEnded, which stays false until
        // some phrase has finished. Later openings stay silent while a phrase is still playing.
        if (isFirstPlay)
        {
            AudioManager.Instance.PlayPlayerPhrase();
            isFirstPlay = false;
        }
        else
        {
            if (AudioManager.Instance.IsPhrasePlayingEnded)
            {
                AudioManager.Instance.PlayPlayerPhrase();
            }
        }
    }
}

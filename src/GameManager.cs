/*
 * Holds the player's name used in the cook's lines, reached through the static Instance set in
 * Awake. ChangeLevel loads scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    [SerializeField] private string playersName = "Соник";

    private static GameManager instance;

    public static GameManager Instance => instance;
    public string PlayersName => playersName;

    private void Awake()
    {
        instance = this;
    }

    public void ChangeLevel()
    {
       SceneManager.LoadScene(1);
    }
}

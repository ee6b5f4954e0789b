/*
 * Each method loads one fixed build index from 0 to 3, or quits the application; Visitor treats
 * index 1 as the order scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    public void LoadMenuScene()
    {
        SceneManager.LoadScene(0);
    }

    public void LoadOrderScene()
    {
        SceneManager.LoadScene(1);
    }

    public void LoadForestScene()
    {
        SceneManager.LoadScene(2);
    }

    public void LoadReceiveScene()
    {
        SceneManager.LoadScene(3);
    }

    public void Quit()
    {
        Application.Quit();
    }
}

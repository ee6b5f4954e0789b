/*
 * Resets Storage's level to 1 when scene 0 loads. SetNextLevel raises the level and reloads scene
 * 1 until the level reaches 4, and then loads scene 4 instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelChanger : MonoBehaviour
{
   private void Awake()
   {
       if (SceneManager.GetActiveScene().buildIndex == 0)
       {
           SetFirstLevel();
       }
   }

   public void SetNextLevel()
   {
       if (Storage.Instance.GameLevel < 4)
       {
           Storage.Instance.GameLevel++;
           SceneManager.LoadScene(1);
       }
       else
       {
           SceneManager.LoadScene(4);
       }
   }

   private void SetFirstLevel()
   {
       // When no Storage exists the reset is skipped.
       Storage storage = FindObjectOfType<Storage>();

       if (storage != null)
       {
           storage.GameLevel = 1;
       }
   }
}

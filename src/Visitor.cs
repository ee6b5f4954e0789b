/*
 * Defines a three-level rating and a visitor that exposes its name and dish and returns one line
 * per Say call. In build index 1 it steps through its order phrases, and elsewhere it gives one
 * reply chosen by DeliveryChecker's assessment.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public enum Result
{
    Bad,
    Neutral,
    Good
}

public class Visitor : MonoBehaviour
{
    [SerializeField]
    private string visitorName;
    [SerializeField]
    private Dish dish;
    [SerializeField]
    private Phrases orderPhrases;
    [SerializeField]
    private Phrases receivePhrases;

    private int phraseCounter; 

    public string VisitorName => visitorName;
    public string DishName => dish.dishName;
    public Dish Dish => dish;

    public string Say()
    {
        string result = "";
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            if (phraseCounter < orderPhrases.Count)
            {
                result = orderPhrases[phraseCounter];
            }
        }
        else
        {
            // Only this instance's first call gets a reply: Bad, Neutral and Good read
            // receivePhrases 0, 1 and 2, so that list needs three entries.
            if (phraseCounter < 1)
            {
                switch (DeliveryChecker.Instance.Assessment)
                {
                    case Result.Bad:
                        result = receivePhrases[0];
                        break;
                    case Result.Neutral:
                        result = receivePhrases[1];
                        break;
                    case Result.Good:
                        result = receivePhrases[2];
                        break;
                }
            }
        }
        // The counter advances even when nothing is chosen, so later calls return an empty string.
        phraseCounter++;
        return result;
    }
}

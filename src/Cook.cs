/*
 * Supplies the cook's lines for the current visitor. Start finds the Visitor and gets its recipe.
 * In scene 1 it also passes the dish name to IngredientsController, which shows the ingredient
 * images, and then it picks the phrase set for that visitor. DialogueManager calls Say on every
 * cook turn and SayToPlayer once the lines run out. In scene 1 these give the greeting talk and
 * the errand. In other scenes Say returns an empty line at once, and SayToPlayer reacts to the
 * grade from DeliveryChecker.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cook : MonoBehaviour
{
    [SerializeField] private string cookName;
    [SerializeField] private Phrases[] phrasesArray;
    [SerializeField] private IngredientsController ingredients;

    private Phrases phrases;
    private static Cook instance;
    private Visitor visitor;
    private List<string> recipe;
    /// <summary>
    /// Index of the next line in phrases. It only moves forward, so each line is given once per
    /// scene load.
    /// </summary>
    private int phraseCounter = 0;
     
    public static Cook Instance => instance;
    
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        visitor = FindObjectOfType<Visitor>();
        RecipeContainer recipeContainer = GetComponent<RecipeContainer>();
        recipe = recipeContainer.GiveRecipe(visitor.DishName);

        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            ingredients.GetDishName(visitor.DishName);
        }

        ChoosePhrases();
    }

    public string Say()
    {
        string phrase = "";
        
        // Outside scene 1 the cook has no dialogue lines, so the empty result ends the talk right
        // away.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            // Once every line has been used, the empty string is returned, and DialogueManager
            // treats that as the end of the conversation.
            if (phraseCounter < phrases.Count)
            {
                phrase = phrases[phraseCounter];
                phraseCounter++;
            }
        }
        
        return phrase;
    }

    public string SayToPlayer()
    {
        StringBuilder result = new StringBuilder();
        
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            // A visitor name not matched here leaves the builder empty, so the cook's last bubble
            // is blank.
            switch (visitor.VisitorName)
            {
                case "Дворник":
                    result.Append(GameManager.Instance.PlayersName + "! ");
                    result.Append("Чтобы в этот раз без ошибок! Принеси мне лук, сою и картошку.");
                    break;
                case "Доктор Эггман":
                    result.Append("Конечно! ");
                    result.Append(GameManager.Instance.PlayersName + ", ");
                    result.Append("принеси из леса всякую пакость: червей, слизь и мох.");
                    break;
                case "Наклз":
                    result.Append("Ни слова более! ");
                    result.Append(GameManager.Instance.PlayersName + ", ");
                    result.Append("принеси мне ягоды, кофе и огурец.");
                    break;
                case "Тейлз":
                    result.Append("Один момент! ");
                    result.Append(GameManager.Instance.PlayersName + ", ");
                    result.Append("тащи мяту, ягоды и слизь.");
                    break;
            }
        }
        else
        {
            // DeliveryChecker sets this grade in its own Start, and the value is read later, on a
            // Space press.
            switch (DeliveryChecker.Instance.Assessment)
            {
                case Result.Good:
                    result.Append("Отличная работа, Соник!");
                    break;
                case Result.Neutral:
                    result.Append("Ты мог бы и лучше, Соник.");
                    break;
                case Result.Bad:
                    result.Append("Соник! Мне, что ли, за продуктами ходить?");
                    break;
            }
        }

        return result.ToString();
    }

    private void ChoosePhrases()
    {
        // The order of phrasesArray in the Inspector must match these four cases. A name that
        // matches none leaves phrases unset, and Say then fails in scene 1.
        switch (visitor.VisitorName)
        {
            case "Наклз":
                phrases = phrasesArray[0];
                break;
            case "Тейлз":
                phrases = phrasesArray[1];
                break;
            case "Доктор Эггман":
                phrases = phrasesArray[2];
                break;
            case "Дворник":
                phrases = phrasesArray[3];
                break;
        }
    }
}

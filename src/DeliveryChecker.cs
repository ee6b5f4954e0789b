/*
 * Grades the delivered dish when the scene starts. It counts how many of the visitor's dish
 * ingredients appear among the collected items and maps that count to Bad, Neutral or Good. It
 * then asks DishTabManager to show the matching result dish.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeliveryChecker : MonoBehaviour
{
    private static DeliveryChecker instance;
    
    private Result assessment = Result.Neutral;

    public static DeliveryChecker Instance => instance;
    public Result Assessment => assessment;
    
    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        Check();
    }

    public void Check()
    {
        int passedTestCount = 0;
        Visitor visitor = FindObjectOfType<Visitor>();
        List<string> dishIngredients = visitor.Dish.ingredientList;
        
        // Each dish ingredient counts once if any collected item matches it, so extra copies add
        // nothing. Example: a dish of [a, b, c] with collected [a, a, c, x] gives 2, which is
        // Neutral.
        foreach (string dishIngredient in dishIngredients)
        {
            List<string> actualIngredients = Storage.Instance.collectedItems;

            foreach (var actualIngredient in actualIngredients)
            {
                if (dishIngredient == actualIngredient)
                {
                    passedTestCount++;
                    break;
                }
            }
        }

        // Fewer than 2 matches is Bad, exactly 2 is Neutral and 3 or more is Good.
        if (passedTestCount < 2)
        {
            assessment = Result.Bad;
        }
        else if (passedTestCount == 2)
        {
            assessment = Result.Neutral;
        }
        else
        {
            assessment = Result.Good;
        }

        DishTabManager.Instance.ShowDishInfo();
    }
}

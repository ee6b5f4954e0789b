/*
 * Shows the ingredients of the named dish by copying each ingredient's image, in list order, into
 * the matching UI image.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IngredientsController : MonoBehaviour
{
    [SerializeField] private List<Dish> dishes;
    [SerializeField] private Image[] ingredientImages;

    private static IngredientsController instance;

    public static IngredientsController Instance => instance;
    
    private void Awake()
    {
        instance = this;
    }

    public void GetDishName(string dishName)
    {
        // Every dish with a matching name is applied, so a later duplicate overwrites the earlier
        // images. With no match, the images stay as they are.
        foreach (var dish in dishes)
        {
            if (dish.dishName == dishName)
            {
                FillIngredientImages(dish);
            }
        }
    }

    private void FillIngredientImages(Dish dish)
    {
        // ingredientImages needs at least as many entries as the dish has ingredients.
        for (var i = 0; i < dish.ingredientList.Count; i++)
        {
            if (i > dish.ingredientList.Count - 1) return;
            ingredientImages[i].sprite = dish.GiveImageOfIngredient(i);
        }
    }
}

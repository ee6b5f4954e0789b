/*
 * Returns the ingredient list of the first Dish whose name matches exactly, or null when none
 * matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecipeContainer : MonoBehaviour
{
    [SerializeField]
    private List<Dish> dishes;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public List<string> GiveRecipe(string visitorDishName)
    {
        foreach (Dish item in dishes)
        {
            if (item.dishName == visitorDishName)
            {
                return item.ingredientList;
            }
        }
        return null;
    }
}

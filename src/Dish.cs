/*
 * Editor-created asset pairing a dish name with ingredient names and sprites, matched by list
 * position.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Dish", menuName = "Scriptable Object/Dish", order = 1)]
public class Dish : ScriptableObject
{
    public string dishName;
    public List<string> ingredientList;
    public List<Sprite> ingredientImages;

    public Sprite GiveImageOfIngredient(int index)
    {
        // An index outside the list throws.
        return ingredientImages[index];
    }
}

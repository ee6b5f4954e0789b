/*
 * Editor-created asset describing a finished dish by its name, sprite and description.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Result Dish", menuName = "Scriptable Object/ResultDish", order = 1)]
public class ResultDish : ScriptableObject
{
    public string dishName;
    public Sprite sprite;
    public string description;
}

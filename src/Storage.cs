/*
 * A singleton that survives scene loads and holds the game level, the collected item names and the
 * current dish. TakeDish copies the dish from a Visitor in the loaded scene, so it must run before
 * GiveIngredientList.
 */
using System.Collections.Generic;
using UnityEngine;

public class Storage : MonoBehaviour
{
    private static Storage instance;
    private int gameLevel = 1;

    public List<string> collectedItems;

    private Dish dish;

    public static Storage Instance => instance;
    public int GameLevel {
        get => gameLevel;
        set => gameLevel = value;
    }

    private void Awake()
    {
        // A later copy, for example from reloading a scene, destroys itself so the first instance
        // keeps its state.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        Debug.Log("Storage.Start()");
    }

    public List<string> GiveIngredientList()
    {
        return dish.ingredientList;
    }

    public void RemoveCollectedItems()
    {
        if (collectedItems != null)
        {
            collectedItems.Clear();
        }
    }

    public void TakeDish()
    {
        Debug.Log("TakeDish()");
        Visitor visitor = FindObjectOfType<Visitor>();
        if (visitor != null)
        {
            dish = visitor.Dish;
        }
    }
}

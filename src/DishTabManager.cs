/*
 * Fills the dish tab with the name, description and sprite of a result dish, chosen by the visitor
 * and the grade. DeliveryChecker calls ShowDishInfo after it has graded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DishTabManager : MonoBehaviour
{
    [SerializeField] private Text dishName;
    [SerializeField] private Text description;
    [SerializeField] private Image dishImage;
    [SerializeField] private List<ResultDish> knucklesResultDishes;
    [SerializeField] private List<ResultDish> tailsResultDishes;
    [SerializeField] private List<ResultDish> eggmanResultDishes;
    [SerializeField] private List<ResultDish> janitorResultDishes;
    
    private static DishTabManager instance;
    private ResultDish showedDish;

    public static DishTabManager Instance => instance;
    
    private void Awake()
    {
        instance = this;
    }

    public void ShowDishInfo()
    {
        DetermineShowedDish();
        
        dishName.text = showedDish.dishName;
        description.text = showedDish.description;
        dishImage.sprite = showedDish.sprite;
    }

    private void DetermineShowedDish()
    {
        Visitor visitor = FindObjectOfType<Visitor>();
        // The grade's integer value indexes each list, so every list must be ordered by the values
        // of Result and hold an entry for each. A visitor name that matches no case leaves
        // showedDish as it was.
        int assessmentIndex = (int) DeliveryChecker.Instance.Assessment;
        
        switch (visitor.VisitorName)
        {
            case "Наклз":
                showedDish = knucklesResultDishes[assessmentIndex];
                break;
            case "Тейлз":
                showedDish = tailsResultDishes[assessmentIndex];
                break;
            case "Доктор Эггман":
                showedDish = eggmanResultDishes[assessmentIndex];
                break;
            case "Дворник":
                showedDish = janitorResultDishes[assessmentIndex];
                break;
        }
    }
}

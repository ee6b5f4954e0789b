/*
 * Parallel per-slot arrays that Ingredient fills: a taken flag and a UI parent for each slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour
{
    public bool[] isFool;
    public GameObject[] slots;
    public List<string> itemList;
}

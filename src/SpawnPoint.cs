/*
 * Places ingredient prefabs at random spawn points. The first pass places one per recipe
 * ingredient named in Storage, and the second fills each remaining point with random leftover
 * items. Each placement removes the used prefab and point from their lists, so neither repeats.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public List<Ingredient> itemList;
    public List<GameObject> spawnPointsList;
    public List<string> recepieItemsList;

    // Start is called before the first frame update
    void Start()
    {
        // Storage must already hold a dish here, since GiveIngredientList reads its list.
        recepieItemsList = Storage.Instance.GiveIngredientList();
        SpawnIngredients();
    }

    private void SpawnIngredients()
    {
        for (int i = 0; i < recepieItemsList.Count; i++)
        {
            for (int j = 0; j < itemList.Count; j++)
            {
                if (recepieItemsList[i] == itemList[j].itemName)
                {
                    int dot = Random.Range(0, spawnPointsList.Count);

                    Instantiate(itemList[j], spawnPointsList[dot].transform.position, itemList[j].transform.rotation);
                    // Removing inside the j loop works only because break leaves that loop at
                    // once.
                    itemList.Remove(itemList[j]);
                    spawnPointsList.Remove(spawnPointsList[dot]);
                    break;
                }
            }
        }
            // Taken before the loop because spawnPointsList shrinks by one each pass; 4 points
            // left means 4 spawns.
            int count = spawnPointsList.Count;

        for (int i = 0; i < count; i++)
        {
            int itemIndex = Random.Range(0, itemList.Count);
            int dot = Random.Range(0, spawnPointsList.Count);

            Instantiate(itemList[itemIndex], spawnPointsList[dot].transform.position, itemList[itemIndex].transform.rotation);
            itemList.Remove(itemList[itemIndex]);
            spawnPointsList.Remove(spawnPointsList[dot]);
        }
    }
}

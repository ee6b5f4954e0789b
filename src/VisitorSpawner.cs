using UnityEngine;

public class VisitorSpawner : MonoBehaviour
{
    [SerializeField]
    private GameObject[] visitorPrefabs;
    [SerializeField]
    private Transform visitorPos;

    /// <summary>
    /// Without a Storage instance the level defaults to 1.
    /// </summary>
    private void Awake()
    {
        int index = 1;
        if (Storage.Instance != null)
        {
            index = Storage.Instance.GameLevel;
        }
        // Levels count from 1, so level 1 picks prefab 0 under visitorPos.
        Instantiate(visitorPrefabs[index - 1], visitorPos);
    }
}

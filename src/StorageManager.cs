using UnityEngine;

public class StorageManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Storage.Instance.RemoveCollectedItems();
        Storage.Instance.TakeDish();
    }
}

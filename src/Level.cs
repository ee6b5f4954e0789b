/*
 * Editor-created asset that holds only a level number.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Level", menuName = "Scriptable Object/Level", order = 1)]
public class Level : ScriptableObject
{
    public int levelNumber;
}

/*
 * Editor-created asset holding a speaker name and an ordered list of phrases, read by index or by
 * count.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New phrases", menuName = "Scriptable Object/Phrases", order = 1)]
public class Phrases : ScriptableObject
{
    public string speaker = "Кот Биг";
    public List<string> phrases;
    public string this[int index]
    {
        get => phrases[index];
    }
    public int Count
    {
        get => phrases.Count;
    }
}

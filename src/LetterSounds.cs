/*
 * Editor-created asset holding a named list of audio clips, read by index or by count.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New letter sounds", menuName = "Scriptable Object/LetterSounds", order = 1)]
public class LetterSounds : ScriptableObject
{
    public string packName;
    public List<AudioClip> sounds;
    public AudioClip this[int index]
    {
        // An index outside the list throws.
        get => sounds[index];
    }
    public int Count
    {
        get => sounds.Count;
    }
}

/*
 * Asset that groups clips by category. Pause plays UISounds[0].sound[0], so that entry needs at
 * least one clip.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Sound Data", menuName = "Sound Data")]
public class SoundData : ScriptableObject
{
    public Sounds[] UISounds;
    public Sounds[] itemSounds;
    public Sounds[] music;
}
[System.Serializable]
public class Sounds
{
    public string soundName;
    public AudioClip[] sound;
}

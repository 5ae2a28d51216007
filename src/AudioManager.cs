/*
 * Keeps a single audio player alive across scene loads, reached through the static instance.
 * Effects play on one source and music on another, and saved volumes are pushed to the mixer at
 * start.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance = null; // accessible from any class

    [SerializeField] public AudioSource soundSource;
    [SerializeField] public AudioSource musicSource;
    
    [SerializeField] public SoundData soundData;

    [SerializeField] public AudioMixer audioMixer;

    [SerializeField] public float lowPitchRange = .9f;
    [SerializeField] public float highPitchRange = 1.1f;

    private void Awake()
    {
        // The first instance is kept, and any later copy, such as one in a reloaded scene,
        // destroys its own object.
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);

        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        // Uses 0 when no volume has been saved yet.
        audioMixer.SetFloat("Music", PlayerPrefs.GetFloat("MusicVolume", 0f));
        audioMixer.SetFloat("SFX", PlayerPrefs.GetFloat("SFXVolume", 0f));
    }

    void Update()
    {
        
    }

    public void PlaySoundEffect(AudioClip sound)
    {
        // The pitch is reset here because PlaySoundRandomPitch leaves its random value on the
        // shared source.
        soundSource.pitch = 1f;
        soundSource.PlayOneShot(sound);
    }

    public void PlaySoundRandomPitch(AudioClip sound)
    {
        soundSource.pitch = Random.Range(lowPitchRange, highPitchRange);
        soundSource.PlayOneShot(sound);
    }

    public void PlayMusic(AudioClip music)
    {
        musicSource.clip = music;
        musicSource.Play();
    }
}

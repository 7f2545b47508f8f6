/*
 * Holds a static instance, set in Start, through which other scripts play one-shot clips loaded
 * from Resources by name and pause or resume the music source.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;
    public AudioSource musicPlayer;
    public AudioSource SoundPlayer;
    private void Start()
    {
        Instance = this;
    }

    public void PlaySound(string name)
    {
        AudioClip clip = Resources.Load<AudioClip>(name);
        SoundPlayer.PlayOneShot(clip);
    }

    public void PlayMusic()
    {
        musicPlayer.UnPause();
    }
    public void PauseMusic()
    {
        musicPlayer.Pause();
    }

    void Update()
    {
        
    }
}

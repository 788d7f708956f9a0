/*
 * Plays looping background music through this object's AudioSource and keeps an on/off button
 * sprite in step with VarManager.bolSound. Start calls SaveLoadManager.Load, copies both clips
 * into static fields and sets up the source. The static LoadSound later reuses that source, and
 * PlayPauseMusic toggles playback and saves the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class SoundOnOff : MonoBehaviour
{
    public AudioClip _backgroundMusic;
    /// <summary>
    /// Static so LoadSound can use it; it is assigned only in Start, so some instance's Start must
    /// run before LoadSound is called.
    /// </summary>
    static AudioSource _audio;
    public AudioClip _backgroundStationMusic;
    AudioSource _audioStation;
    public Sprite OffSprite;
    public Sprite OnSprite;
    public Button but;

    static AudioClip _backgroundLobby;
    static AudioClip _backgroundStation;

    void Start()
    {
        SaveLoadManager.Load();

        _backgroundLobby = _backgroundMusic;
        _backgroundStation = _backgroundStationMusic;

        _audio = GetComponent<AudioSource>();
        _audio.clip = _backgroundMusic;
        _audio.volume = 0.3f;
        _audio.loop = true;

        // Plays only when the saved flag is on and the button is not already showing the off
        // sprite.
        if(!_audio.isPlaying && but.image.sprite != OffSprite && VarManager.bolSound)
        {
            _audio.Play();
        }

        if(VarManager.bolSound == false)
        {
            but.image.sprite = OffSprite;
        }
        else
        {
            but.image.sprite = OnSprite;
        }
    }

    public static void LoadSound()
    {
       // Main, Lobby and Harta get the lobby clip; every other scene gets the station clip.
       if(SceneManager.GetActiveScene().name == "Main" || SceneManager.GetActiveScene().name == "Lobby" || SceneManager.GetActiveScene().name == "Harta")
       {
           _audio.clip = _backgroundLobby;
       }
       else
       {
           _audio.clip = _backgroundStation;
       }

       _audio.volume = 0.3f;
       _audio.loop = true;

       if(VarManager.bolSound == true)
       {
           _audio.Play();
       }
    }

    public void PlayPauseMusic()
    {
        // The current playback state, not the saved flag, picks which way the toggle goes.
        if (_audio.isPlaying)
        {
            _audio.Pause();
            but.image.sprite = OffSprite;
            VarManager.bolSound = false;
        }
        else
        {
            _audio.Play();
            but.image.sprite = OnSprite;
            VarManager.bolSound = true;
        }

        SaveLoadManager.Save();
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]

public class PlaySounds : MonoBehaviour {

    public AudioClip[] _otherMusic;

    AudioSource _audio;

    void Start () {
        _audio = GetComponent<AudioSource>();
    }//void Start () {}

    /// <summary>
    /// i must be a valid index into _otherMusic. Looping is off unless asked for, so every call
    /// resets it.
    /// </summary>
    public void PlaySound (int i, bool loopS = false) {

        _audio.clip = _otherMusic[i];
        _audio.Play();

        _audio.loop = loopS;

        // Length in seconds of the clip just started.
        VarManager.lengthSound = _audio.clip.length; //afla lungime sunet actual
    }//public void PlaySound (int i) {}

    public void StopSound(){
        _audio.Stop();
    }//public void StopSound(){}

}//public class PlaySounds : MonoBehaviour {}

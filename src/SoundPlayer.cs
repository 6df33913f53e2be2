using System;
using UnityEngine;

/// <summary>
/// Plays the game's sounds: while enabled it plays, stops or plays once the AudioSource under it
/// whose object is named by the sender ("BG_MUSIC", "GunLoop", "Click", "HealthPickup").
/// </summary>
public class SoundPlayer : MonoBehaviour
{
    void OnEnable()
    {
        AceEvents.playloopsounds += PlayLoop;
        AceEvents.stoploopsounds += StopLoop;
        AceEvents.playSingleshotsounds += PlayOnce;
    }

    void OnDisable()
    {
        AceEvents.playloopsounds -= PlayLoop;
        AceEvents.stoploopsounds -= StopLoop;
        AceEvents.playSingleshotsounds -= PlayOnce;
    }

    void PlayLoop(object obj, EventArgs args)
    {
        AudioSource source = FindSource(obj);
        if (source && !source.isPlaying)
        {
            source.loop = true;
            source.Play();
        }
    }

    void StopLoop(object obj, EventArgs args)
    {
        AudioSource source = FindSource(obj);
        if (source)
            source.Stop();
    }

    void PlayOnce(object obj, EventArgs args)
    {
        AudioSource source = FindSource(obj);
        if (source)
        {
            source.loop = false;
            source.Play();
        }
    }

    AudioSource FindSource(object soundName)
    {
        foreach (AudioSource source in GetComponentsInChildren<AudioSource>(true))
        {
            if (source.name == soundName.ToString())
                return source;
        }
        return null;
    }
}

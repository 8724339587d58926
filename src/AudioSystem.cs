/*
 * Plays named clips on one AudioSource per layer and mutes layers from the settings. Music follows
 * musicMode, while gameplay and UI both follow sfxsMode. Init and PlayAudioClip both go through
 * GetAudioSource, which creates sources on demand on this object.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AudioSystem : SingletonMonoBehaviour<AudioSystem>
{
    [SerializeField]
    private List<AudioClip> audioClips = new List<AudioClip>();

    private List<AudioSource> audioSources = new List<AudioSource>();

    public void Init(SettingsData settingsData)
    {
        GetAudioSource(AudioLayer.Music).mute = settingsData.musicMode != AudioMode.On;
        GetAudioSource(AudioLayer.Gameplay).mute = settingsData.sfxsMode != AudioMode.On;
        GetAudioSource(AudioLayer.UI).mute = settingsData.sfxsMode != AudioMode.On;
    }

    public void PlayAudioClip(string name, AudioLayer layer, bool loop)
    {
        AudioSource audioSource = GetAudioSource(layer);
        // If no clip has the name, FirstOrDefault sets the clip to null.
        audioSource.clip = audioClips.FirstOrDefault(audioClip => audioClip.name == name);
        audioSource.loop = loop;
        audioSource.Play();
    }

    /// <summary>
    /// One source per layer, added on first use, so a layer can be muted without touching the
    /// others.
    /// </summary>
    private AudioSource GetAudioSource(AudioLayer layer)
    {
        // Sources are indexed by the layer's integer, so the first call for UI (2) creates sources
        // for Music, Gameplay and UI together.
        while (audioSources.Count <= (int)layer)
        {
            audioSources.Add(gameObject.AddComponent<AudioSource>());
        }

        return audioSources[(int)layer];
    }
}

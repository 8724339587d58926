/*
 * Plays the object's required AudioSource only while sound effects are on in the settings; Awake
 * caches the source that Play and IsPlaying read.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioSourceController : MonoBehaviour
{
    private AudioSource audioSource;

    public bool IsPlaying
    {
        get { return audioSource.isPlaying; }
    }

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Silent while effects are off in the settings.
    /// </summary>
    public void Play()
    {
        if (Config.settingsData.sfxsMode == AudioMode.On)
        {
            audioSource.Play();
        }
    }
}

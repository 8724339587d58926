/*
 * Holds the user's input, camera, audio and quality choices.
 */
using System;
using UnityEngine;

[Serializable]
public class SettingsData
{
    /* Variables */
    public InputMode inputMode;
    public CameraMode cameraMode;
    public AudioMode musicMode;
    public AudioMode sfxsMode;
    public QualityLevel qualityLevel;
}

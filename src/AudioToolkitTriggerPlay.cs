/*
 * Plays one Audio Toolkit sound by ID when Play is called, using the volume, delay and start
 * offset set in the inspector.
 */
using UnityEngine;

public class AudioToolkitTriggerPlay : MonoBehaviour
{
    #region VARIABLE
    public string audioID;
    public float volume = 1f;
    public float delay = 0f;
    public float startTime = 0f;
    #endregion

    #region OPEN METHOD
    public void Play()
    {
        AudioController.Play(this.audioID, this.volume, this.delay, this.startTime);
    }
    #endregion
}

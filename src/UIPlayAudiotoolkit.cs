/*
 * Plays an Audio Toolkit sound in response to the one NGUI event chosen by the trigger field.
 * Hover, press, click and select sounds are gated by canPlay, while enable, disable and the public
 * Play method play without that check.
 */
using UnityEngine;

public class UIPlayAudiotoolkit : MonoBehaviour
{
    #region VAR
    public string audioID;
    public float volume = 1f;
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
        Custom,
        OnEnable,
        OnDisable
    }
    public Trigger trigger = Trigger.OnClick;
    public float delay = 0f;
    public float startTime = 0f;

    /// <summary>
    /// Remembers the last hover or press state so a repeated event with the same state does not
    /// replay the sound; hover and press share this field.
    /// </summary>
    private bool mIsOver = false;
    #endregion

    #region PROERTY
    bool canPlay
    {
        get
        {
            if (!enabled) return false;

            UIButton btn = GetComponent<UIButton>();
            // An object with no UIButton counts as playable, while a disabled button blocks the
            // sound.
            return (btn == null || btn.isEnabled);
        }
    }
    #endregion

    #region UNITY METHOD
    void OnEnable()
    {
        if (trigger == Trigger.OnEnable)
            AudioController.Play(this.audioID, this.volume, this.delay, this.startTime);
    }
    void OnDisable()
    {
        if (trigger == Trigger.OnDisable)
            AudioController.Play(this.audioID, this.volume, this.delay, this.startTime);
    }
    void OnHover(bool isOver)
    {
        if(trigger == Trigger.OnMouseOver)
        {
            // Duplicate filtering applies only with the OnMouseOver trigger; with OnMouseOut every
            // hover-out plays.
            if (mIsOver == isOver) return;
            mIsOver = isOver;
        }

        if (canPlay)
        {
            if ((isOver && trigger == Trigger.OnMouseOver) ||
                (!isOver && trigger == Trigger.OnMouseOut))
            {
                AudioController.Play(this.audioID, this.volume, this.delay, this.startTime);
            }
        }
    }
    void OnPress(bool isPressed)
    {
        if(trigger == Trigger.OnPress)
        {
            // With OnPress, a press while already pressed is ignored; OnRelease is not filtered
            // this way.
            if (mIsOver == isPressed) return;
            mIsOver = isPressed;
        }

        if (canPlay)
        {
            if ((isPressed && trigger == Trigger.OnPress) ||
                (!isPressed && trigger == Trigger.OnRelease))
            {
                AudioController.Play(this.audioID, this.volume, this.delay, this.startTime);
            }
        }
    }
    void OnClick()
    {
        if (canPlay && trigger == Trigger.OnClick)
        {
            AudioController.Play(this.audioID, this.volume, this.delay, this.startTime);
        }
    }
    void OnSelect(bool isSelected)
    {
        if (canPlay)
        {
            // Deselection always goes through OnHover, but selection does only when the current
            // NGUI scheme is Controller, so other schemes play nothing on select.
            if(!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller)
            {
                OnHover(isSelected);
            }
        }
    }
    #endregion

    #region OPEN METHOD
    /// <summary>
    /// This is the only way a Custom trigger makes a sound, since no event handler checks for it.
    /// </summary>
    public void Play()
    {
        AudioController.Play(this.audioID, this.volume, this.delay, this.startTime);
    }
    #endregion
}

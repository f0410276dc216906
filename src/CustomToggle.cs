/*
 * On/off toggle showing one of two images. Setting On redraws them. A click flips the state and
 * passes the new value to onClick.
 */
using System;
using UnityEngine;

public class CustomToggle : MonoBehaviour
{
    [SerializeField] private GameObject imgOn;
    [SerializeField] private GameObject imgOff;

    public Action<bool> onClick = (_on) => { };

    private bool on = true;
    public bool On
    {
        get
        {
            return on;
        }
        set
        {
            on = value;
            UpdateState();
        }
    }

    private void Awake()
    {
        UpdateState();
    }

    private void UpdateState()
    {
        imgOn.SetActive(on);
        imgOff.SetActive(!on);
    }

    /// <summary>
    /// NGUI delivers clicks as a message to a method named OnClick, which has no caller in this
    /// code.
    /// </summary>
    private void OnClick()
    {
        On = !On;
        onClick(On);
    }
}

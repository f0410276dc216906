/*
 * Popup type that adds nothing to PopupBase behaviour.
 */
using UnityEngine;
using Qualetro;

public class PanelTest : PopupBase
{

}

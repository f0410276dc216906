/*
 * A popup with no behavior beyond what PopupBase supplies.
 */
using UnityEngine;

public class PanelLoading : PopupBase
{
}

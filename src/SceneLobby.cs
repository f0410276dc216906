/*
 * Lobby screen with SceneBase behaviour unchanged, holding a PanelLobby reference.
 */
using UnityEngine;
using Qualetro;

public class SceneLobby : SceneBase {
    [SerializeField] private PanelLobby panelLobby = null;
}

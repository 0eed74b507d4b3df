/*
 * Names every UI panel, popup and game-flow state, from the menus and shops to pause and game
 * over.
 */
using UnityEngine;

public enum State
{
    PanelMainMenu, PanelSetting, PanelUpgrade, PopupUpgrade, PanelAbout, PanelPaintShop, PanelRoadShop, PanelShop,
    PanelNotifyInfor, PopupNotEnoughMoney, GameOver, GamePause, GameHub, PanelPickups, PanelSaveMe, PanelRateGame
}

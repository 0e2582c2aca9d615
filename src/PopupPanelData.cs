/*
 * Popup content: a description key, plus accept and cancel buttons that each have a label and an
 * action.
 */
using System;
using I2.Loc;

public struct PopupPanelButton
{
    public Action action;
    public LocalizedString labelKey;
}

public struct PopupPanelData
{
    public PopupPanelButton accept;
    public PopupPanelButton cancel;
    public LocalizedString descriptionKey;
}

/*
 * Stretched full-screen background that blocks the screen and stays open on clicks outside it.
 */
using System;

[Serializable]
public class TUI_colorBG : TUIWindow
{
    public TUI_colorBG(object owner)
        : base(owner)
    {
        blockScreen = true;
        closeOnMissclick = false;
        mode = WindowMode.stretch;
        createWindow(manager.res.color_bg);
    }
}

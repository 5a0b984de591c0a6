/*
 * Exit button window. A click calls the function set through setOnExit and opens the window it
 * returns. A null function or a null result does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TUI_exitBtn : TUIWindow
{

    public Func<TUIWindow> exitClick;

    public TUI_exitBtn(object owner)
        : base(owner)
    {
        createWindow(manager.res.exit_button);
    }

    public virtual void click()
    {
        TUIWindow rval = (exitClick != null) ? exitClick() : null;
        if (rval != null) manager.window(rval);
    }

    public virtual TUI_exitBtn setOnExit(Func<TUIWindow> f)
    {
        exitClick = f;
        return this;
    }

    public override void open()
    {
        window.GetComponent<Button>().onClick.AddListener(click);
    }

    public override bool place()
    {
        // Undoes the zero scale that createWindow sets and puts the button at its anchor with no
        // offset.
        window.transform.localScale = Vector3.one;
        window.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
        return true;
    }
}

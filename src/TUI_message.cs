/*
 * Message window with a single button. open takes an optional "ok" callback and button label,
 * falling back to the localized dialog "ok" text, and shows the required "message". The button
 * runs the callback, if there is one, and then closes the window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TUI_message : TUIWindow
{

    public Action yesF;

    public TUI_message(object owner)
        : base(owner)
    {
        this.blockScreen = true;
        this.closeOnMissclick = true;
        createWindow(manager.res.message);
    }

    public virtual void yes()
    {
        if ((yesF != null))
        {
            yesF();
        }
        close();
    }

    public override void open()
    {
        yesF = ((Action)(((data.ContainsKey("ok")) ? data["ok"] : null)));
        window.transform.Find("y/text").GetComponent<Text>().text = ((data.ContainsKey("ok_text")) ? (string)data["ok_text"] : (Lang.menu("dialog").Get("ok").value()));
        window.transform.Find("text").GetComponent<Text>().text = (data["message"] as String);
        window.transform.Find("y").GetComponent<Button>().onClick.AddListener(yes);
    }
}

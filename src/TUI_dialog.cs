/*
 * Yes/no dialog. open reads optional "yes" and "no" callbacks and button labels from data and
 * falls back to the localized dialog texts. It shows the required "message" and wires both buttons
 * so that each runs its callback, if there is one, and then closes the window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TUI_dialog : TUIWindow
{

    public Action noF;

    public Action yesF;

    public TUI_dialog(object owner)
        : base(owner)
    {
        this.blockScreen = true;
        this.closeOnMissclick = true;
        createWindow(manager.res.dialog);
    }

    public virtual void no()
    {
        if ((noF != null))
        {
            noF();
        }
        close();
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
        noF = ((Action)(((data.ContainsKey("no")) ? data["no"] : null)));
        yesF = ((Action)(((data.ContainsKey("yes")) ? data["yes"] : null)));
        window.transform.Find("n/text").GetComponent<Text>().text = ((data.ContainsKey("no_text")) ? (string)data["no_text"] : (Lang.menu("dialog").Get("no").value()));
        window.transform.Find("y/text").GetComponent<Text>().text = ((data.ContainsKey("yes_text")) ? (string)data["yes_text"] : (Lang.menu("dialog").Get("yes").value()));
        // The "message" key must exist; a value that is not a string becomes null through the as
        // cast.
        window.transform.Find("text").GetComponent<Text>().text = (data["message"] as String);
        window.transform.Find("n").GetComponent<Button>().onClick.AddListener(no);
        window.transform.Find("y").GetComponent<Button>().onClick.AddListener(yes);
    }
}

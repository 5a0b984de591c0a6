/*
 * Turn text label that never blocks the screen. setText changes the text only while unlocked. lock
 * shows a fixed text and makes setText do nothing until unlock clears it. open shows data "text"
 * or an empty string.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TUI_turn_text : TUIWindow
{
    private bool locked;

    public TUI_turn_text(object owner)
        : base(owner)
    {
        this.blockScreen = false;
        this.closeOnMissclick = false;
        createWindow(manager.res.turn_text);
    }

    public virtual void setText(string s)
    {
        if (locked) return;
        window.GetComponent<Text>().text = s;
    }

    public override void open()
    {
        if (data.ContainsKey("text"))
        {
            setText(data["text"] as string);
        }
        else setText(string.Empty);
    }

    public virtual void @lock(string s)
    {
        locked = true;
        window.GetComponent<Text>().text = s;
    }

    public virtual void unlock()
    {
        locked = false;
        // Unlocking also clears the text, so the locked message does not stay on screen.
        setText(string.Empty);
    }

    public override bool place()
    {
        window.transform.GetComponent<RectTransform>().anchoredPosition = UnityEngine.Vector2.zero;
        return true;
    }
}

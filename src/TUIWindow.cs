/*
 * Base class for windows held by the shared window manager. It keeps layout flags, an owner and a
 * string-keyed data bag that chained Set calls fill before open reads it. createWindow
 * instantiates a prefab under the manager's canvas, and width and height come from that window's
 * RectTransform size.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class TUIWindow
{
    public WindowMode mode;

    public bool blockScreen;

    public bool closeOnMissclick;

    public TUIWindows manager;

    public GameObject window;

    public object owner;
    protected Dictionary<string, object> data;

    public TUIWindow(object owner)
    {
        this.mode = WindowMode.normal;
        this.closeOnMissclick = true;
        this.data = new Dictionary<string, object>();
        this.owner = owner;
        manager = TUIWindows.instance();
    }

    public virtual TUIWindow Set(string key, object value)
    {
        // Setting an existing key overwrites it, and returning this lets calls chain.
        data[key] = value;
        return this;
    }

    public virtual bool place()
    {
        return false;
    }

    public virtual float width()
    {
        return window.transform.GetComponent<RectTransform>().sizeDelta.x;
    }

    public virtual void close()
    {
        manager.close(this);
    }

    public virtual float height()
    {
        return window.transform.GetComponent<RectTransform>().sizeDelta.y;
    }

    protected virtual GameObject canvas()
    {
        return this.manager.canvas.gameObject;
    }

    public virtual void open()
    {
    }

    protected virtual GameObject createWindow(GameObject window)
    {
        this.window = ((GameObject)UnityEngine.Object.Instantiate(window, Vector3.zero, window.transform.rotation));
        this.window.transform.SetParent(this.canvas().transform);
        // The window starts at zero scale and stays invisible until something rescales it, as the
        // place overrides do with scale one.
        this.window.transform.localScale = Vector3.zero;
        // With no owner given, the window's own GameObject becomes the owner.
        if ((owner == null))
            owner = this.window;
        return this.window;
    }
}

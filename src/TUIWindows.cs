[System.Serializable]
public partial class TUIWindows : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Margin in canvas units kept between windows and canvas edges. It is set in Start as
    /// Config.windows_indent / scale(): with 20, a 1920-pixel camera and a 960-wide rect, it
    /// becomes 10.
    /// </summary>
    private float indent = 0;
    /// <summary>
    /// Maps each owner key to its one open window; fAdd replaces an owner's previous window.
    /// </summary>
    private System.Collections.Generic.Dictionary<object, TUIWindow> windows = new System.Collections.Generic.Dictionary<object, TUIWindow>();
    /// <summary>
    /// Windows in opening order, last is topmost; getOwner and topBlockWindow rely on this order.
    /// </summary>
    private System.Collections.Generic.List<TUIWindow> orderedWindows = new System.Collections.Generic.List<TUIWindow>();

    public UnityEngine.Canvas canvas;
    
    [UnityEngine.HideInInspector]
    public TUIRes res;

    private UnityEngine.EventSystems.EventSystem event_sys;
    private UnityEngine.UI.GraphicRaycaster raycaster;

    [System.NonSerialized]
    public float width;
    [System.NonSerialized]
    public float height;

    /// <summary>
    /// Set by Awake, so instance() returns null before any Awake and returns the last instance
    /// woken.
    /// </summary>
    [System.NonSerialized]
    static private TUIWindows finstance;

    public void Awake()
    {
        finstance = this;
    }

    /// <summary>
    /// width and height are the canvas size in canvas units, which fit and maximize use as bounds
    /// around a centered origin.
    /// </summary>
    public void Start()
    {
        UnityEngine.Application.targetFrameRate = Config.fps_limit;
        this.event_sys = (UnityEngine.EventSystems.EventSystem)this.canvas.transform.Find("EventSystem").GetComponent(typeof(UnityEngine.EventSystems.EventSystem));
        this.raycaster = (UnityEngine.UI.GraphicRaycaster)this.canvas.GetComponent(typeof(UnityEngine.UI.GraphicRaycaster));
        UnityEngine.Input.multiTouchEnabled = false;

        UnityEngine.Vector2 cr = (this.canvas.transform as UnityEngine.RectTransform).sizeDelta;

        this.indent = Config.windows_indent / scale();

        this.width = cr.x;
        this.height = cr.y;
        localize(this.canvas.gameObject);
    }

    static public TUIWindows instance()
    {
        return finstance;
    }

    /// <summary>
    /// Returns whether the click landed on or was swallowed by the UI. If no window is hit, the
    /// result is whether any window blocks the screen, and that blocker may close. If a window
    /// other than the top blocker is hit, the blocker may close and the result is true.
    /// </summary>
    public virtual bool clickOnUI()
    {
        TUIWindow w = hittedWindow();
        if (w == null)
        {
            bool blocked = isBlocked();
            if (blocked)
                missClick();
            return blocked;
        }
        else
        if (w != topBlockWindow())
            missClick();

        return true;
    }

    /// <summary>
    /// Returns false for objects outside every window. When the screen is blocked, only the top
    /// blocking window's descendants may receive clicks; otherwise any window's may.
    /// </summary>
    public virtual bool canReciveClick(UnityEngine.GameObject g)
    {
        TUIWindow w = getOwner(g);
        if (w == null)
            return false;

        bool blocked = isBlocked();
        bool result = false;

        if (blocked)
        {
            result = (topBlockWindow() == w);
        }

        // Unblocked gives true here; blocked with a non-top window stays false.
        if (!result)
            result = (!blocked);

        return result;
    }

    /// <summary>
    /// Collects distinct windows under the pointer in raycast order; the IndexOf check drops
    /// repeats when several graphics of one window are hit.
    /// </summary>
    private TUIWindow[] hittedWindows()
    {
        System.Collections.Generic.List<TUIWindow> hits = new System.Collections.Generic.List<TUIWindow>();
        UnityEngine.EventSystems.PointerEventData pointer = new UnityEngine.EventSystems.PointerEventData(this.event_sys);
        pointer.position = new UnityEngine.Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y);
        System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult> results = new System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult>();
        this.event_sys.RaycastAll(pointer, results);
        
        foreach (UnityEngine.EventSystems.RaycastResult result in results)
        {
            TUIWindow win = getOwner(result.gameObject);
            if (win != null)
            {
                if (hits.IndexOf(win) < 0)
                    hits.Add(win);
            }
        }

        return hits.ToArray();
    }

    /// <summary>
    /// EventSystem.RaycastAll sorts results nearest first, so this returns the frontmost window
    /// under the pointer, or null.
    /// </summary>
    private TUIWindow hittedWindow()
    {
        UnityEngine.EventSystems.PointerEventData pointer = new UnityEngine.EventSystems.PointerEventData(this.event_sys);
        pointer.position = new UnityEngine.Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y);
        System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult> results = new System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult>();
        this.event_sys.RaycastAll(pointer, results);
        foreach (UnityEngine.EventSystems.RaycastResult result in results)
        {
            TUIWindow win = getOwner(result.gameObject);
            if (win != null)
                return win;
        }

        return null;
    }

    /// <summary>
    /// IsChildOf is also true for the window object itself. The list is scanned from oldest to
    /// newest, so the earliest containing window wins.
    /// </summary>
    public virtual TUIWindow getOwner(UnityEngine.GameObject g)
    {
        foreach (TUIWindow each in this.orderedWindows)
        {
            if (g.transform.IsChildOf(each.window.transform))
                return each;
        }
        return null;
    }

    /// <summary>
    /// Closes only the top blocking window, and only if it allows closing on a missed click.
    /// </summary>
    public virtual void missClick()
    {
        TUIWindow win = topBlockWindow();
        if ((win != null) && win.closeOnMissclick)
            this.close(win);
    }

    public virtual bool isBlocked()
    {
        foreach (System.Collections.Generic.KeyValuePair<object, TUIWindow> each in this.windows)
        {
            if (each.Value.blockScreen)
            { 
                return true;
            }
        }

        return false;
    }


    public virtual TUIWindow topWindow()
    {
        if (this.orderedWindows.Count <= 0)
            return null;

        return this.orderedWindows[this.orderedWindows.Count - 1];
    }

    /// <summary>
    /// Scans from the top of the order down, so the most recently opened blocking window is
    /// returned.
    /// </summary>
    public virtual TUIWindow topBlockWindow()
    {
        for (int i = this.orderedWindows.Count - 1; 0 <= i; --i)
        {
            if (this.orderedWindows[i].blockScreen)
            {
                return this.orderedWindows[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Unregisters the window under its owner key and destroys its GameObject.
    /// </summary>
    public virtual void fRemove(TUIWindow w)
    {
        this.windows.Remove(w.owner);
        this.orderedWindows.Remove(w);
        UnityEngine.Object.Destroy(w.window);
    }

    /// <summary>
    /// Closes the owner's previous window first, so the dictionary and the list never hold two
    /// windows for the same owner. A window opened again while open is kept and moved to the top.
    /// </summary>
    public virtual void fAdd(TUIWindow w)
    {
        if (!this.orderedWindows.Remove(w))
            this.close(w.owner);
        this.windows[w.owner] = w;
        this.orderedWindows.Add(w);
    }

    /// <summary>
    /// Accepts an owner key, the window object itself or the window's GameObject, tried in that
    /// order; at most one window is closed.
    /// </summary>
    public virtual void close(object owner)
    {
        if (this.windows.ContainsKey(owner))
        {
            this.fRemove(this.windows[owner]);
        }
        else
        {
            foreach (System.Collections.Generic.KeyValuePair<object, TUIWindow> each in this.windows)
            {
                if ((object)each.Value == owner)
                { 
                    this.fRemove(each.Value);
                    // Leaving at once matters because fRemove changes the dictionary, and
                    // continuing the foreach would throw.
                    return;
                }
            }

            // Only an exact GameObject type reaches this search; any other unknown key closes
            // nothing.
            if (owner.GetType() == typeof(UnityEngine.GameObject))
            {
                foreach (System.Collections.Generic.KeyValuePair<object, TUIWindow> each in this.windows)
                {
                    if ((object)each.Value.window == owner)
                    {
                        this.fRemove(each.Value);
                        // Breaks for the same reason as the return above: the dictionary was just
                        // modified.
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Places w beside For at For's height, on whichever side faces the canvas centre, separated by
    /// indent, then clamps it into view. With For at x 100, width 40, indent 10 and window width
    /// 200, x = 100 - 20 - 10 - 100 = -30.
    /// </summary>
    public virtual void tooltip(TUIWindow w, UnityEngine.GameObject For)
    {
        UnityEngine.Rect for_pos = this.getRect(For);
        UnityEngine.Rect wpos = new UnityEngine.Rect(0, for_pos.y, w.width(), w.height());
        if (for_pos.x > 0)
            wpos.x = for_pos.x - for_pos.width / 2 - this.indent - w.width() / 2;
        else
            wpos.x = for_pos.x + for_pos.width / 2 + this.indent + w.width() / 2;
        wpos = this.fit(wpos);
        this.StartCoroutine(this.open(w, wpos));
    }

    /// <summary>
    /// Treats the rect's x and y as its centre relative to the canvas centre and shifts it back
    /// inside the indent margin. With width 800 and indent 10, maxx is 390; x 350 with width 200
    /// reaches 450, so x becomes 290.
    /// </summary>
    private UnityEngine.Rect fit(UnityEngine.Rect o)
    {
        float maxx = this.width  / 2 - this.indent;
        float maxy = this.height / 2 - this.indent;

        if (o.x + o.width / 2 > maxx)
            o.x = maxx - o.width / 2;

        if (o.x - o.width / 2 < -maxx)
            o.x = -maxx + o.width / 2;

        if (o.y + o.height / 2 > maxy)
            o.y = maxy - o.height / 2;

        if (o.y - o.height / 2 < -maxy)
            o.y = -maxy + o.height / 2;

        return o;
    }

    /// <summary>
    /// Scales uniformly so the window fills the canvas minus the margins, limited by the tighter
    /// axis. With area 780 by 580 (ratio about 1.34), a 400 by 200 window (ratio 2) is
    /// width-limited: scale 780 / 400 = 1.95.
    /// </summary>
    private void maximize(TUIWindow w)
    {
        float wratio = w.width() / w.height();
        float wnratio = (this.width - this.indent * 2) / (this.height - this.indent * 2);
        
        float scale;

        if (wratio <= wnratio)
            scale = (this.height - this.indent * 2) / w.height();
        else
            scale = (this.width - this.indent * 2) / w.width();

        w.window.transform.localScale = new UnityEngine.Vector3(scale, scale, 1);

    }

    /// <summary>
    /// Screen pixels per unit of this object's rect width.
    /// </summary>
    public virtual float scale()
    {
        return UnityEngine.Camera.main.pixelWidth / (this.transform as UnityEngine.RectTransform).sizeDelta.x;
    }

    /// <summary>
    /// Sums local positions from child up to o, excluding o, without scale or rotation; if o is not
    /// an ancestor, the sum runs to the root.
    /// </summary>
    public virtual UnityEngine.Vector3 canvasCoord(UnityEngine.GameObject o, UnityEngine.GameObject child)
    {
        UnityEngine.Vector3 result = new UnityEngine.Vector3(0, 0, 0);
        for (UnityEngine.Transform t = child.transform; (t != null) && (t != o.transform); t = t.parent)
            result += t.localPosition;

        return result;
    }

    /// <summary>
    /// Converts a world position to canvas units with the origin at the canvas centre; z is divided
    /// by the ratio too. With a 1920-pixel camera and a 960 by 540 canvas, ratio 2 maps screen
    /// (960, 540) to (0, 0).
    /// </summary>
    public virtual UnityEngine.Vector3 worldToCanvas(UnityEngine.GameObject o)
    {
        UnityEngine.Vector3 result = UnityEngine.Camera.main.WorldToScreenPoint(o.transform.position);
        float ratio = UnityEngine.Camera.main.pixelWidth / (this.canvas.transform as UnityEngine.RectTransform).sizeDelta.x;
        result /= ratio;
        result.x -= (this.canvas.transform as UnityEngine.RectTransform).sizeDelta.x / 2;
        result.y -= (this.canvas.transform as UnityEngine.RectTransform).sizeDelta.y / 2;

        return result;
    }

    public virtual void localize(UnityEngine.GameObject g)
    {
        UnityEngine.UI.Text gt = (UnityEngine.UI.Text)g.GetComponent(typeof(UnityEngine.UI.Text));
        if (gt != null)
            this.localize(new UnityEngine.UI.Text[] { gt });

        // The true argument includes inactive children, so hidden parts of a window are translated
        // too.
        this.localize(g.GetComponentsInChildren(typeof(UnityEngine.UI.Text), true));
    }

    /// <summary>
    /// A text starting with ':' is a key: ":ok" is looked up as "ok" through Lang.menu and
    /// replaced. Other texts are untouched.
    /// </summary>
    private void localize(UnityEngine.Component[] texts)
    {
        foreach (UnityEngine.Component c in texts)
        {
            UnityEngine.UI.Text t = (UnityEngine.UI.Text)c;           
            string v = t.text;
            if (v.StartsWith(":"))
                t.text = Lang.menu(v.Substring(1)).Get().value();
        }
    }

    /// <summary>
    /// Centres the window at canvas origin with the size from its own RectTransform.
    /// </summary>
    public virtual void window(TUIWindow w)
    {
        this.window(w, new UnityEngine.Rect(0, 0, w.window.transform.GetComponent<UnityEngine.RectTransform>().sizeDelta.x, w.window.transform.GetComponent<UnityEngine.RectTransform>().sizeDelta.y));
    }

    public virtual void window(TUIWindow w, float x, float y)
    {
        this.window(w, new UnityEngine.Rect(x, y, w.window.transform.GetComponent<UnityEngine.RectTransform>().sizeDelta.x, w.window.transform.GetComponent<UnityEngine.RectTransform>().sizeDelta.y));
    }

    public virtual void window(TUIWindow w, UnityEngine.Rect pos)
    {
        this.StartCoroutine(this.open(w, pos));
    }

    /// <summary>
    /// Runs to yield break without pausing, so StartCoroutine completes the whole open at once.
    /// fAdd first closes any other window of the same owner.
    /// </summary>
    private System.Collections.IEnumerator open(TUIWindow w, UnityEngine.Rect pos)
    {
        this.fAdd(w);
        // Resets any scale left by an earlier fit-mode open, so normal and stretch windows are not
        // drawn scaled.
        w.window.transform.localScale = UnityEngine.Vector3.one;
        // When place returns true, the window has positioned itself and pos and mode are ignored.
        if (!w.place())
        {
            UnityEngine.RectTransform wt = (w.window.transform as UnityEngine.RectTransform);
            wt.localPosition = new UnityEngine.Vector3(pos.x, pos.y, 0);
            switch (w.mode)
            {
                case WindowMode.normal:
                    wt.sizeDelta = new UnityEngine.Vector2(pos.width, pos.height);
                    break;
                case WindowMode.fit:
                    this.maximize(w);
                    break;
                case WindowMode.stretch:
                    wt.sizeDelta = new UnityEngine.Vector2(this.width, this.height);
                    break;
            }
        }
        w.open();
        // Localizes after open, so texts that open set to ':key' are translated as well.
        this.localize(w.window);

        yield break;
    }
}

/// <summary>
/// The placing half of TUIWindows: where an object lies on the canvas, and the resources holder.
/// </summary>
public partial class TUIWindows
{
    /// <summary>
    /// res sits on this same object; it has no Inspector slot, so it is looked up here.
    /// </summary>
    public void OnEnable()
    {
        if (this.res == null)
            this.res = (TUIRes)this.GetComponent(typeof(TUIRes));
    }

    /// <summary>
    /// The centre and size of g in canvas units, origin at the canvas centre. A UI object under
    /// the canvas gives its RectTransform size; a world object gives its screen point and no size.
    /// </summary>
    public virtual UnityEngine.Rect getRect(UnityEngine.GameObject g)
    {
        UnityEngine.RectTransform rt = g.transform as UnityEngine.RectTransform;
        if (rt != null && g.transform.IsChildOf(this.canvas.transform))
        {
            UnityEngine.Vector3 p = canvasCoord(this.canvas.gameObject, g);
            return new UnityEngine.Rect(p.x, p.y, rt.sizeDelta.x, rt.sizeDelta.y);
        }
        UnityEngine.Vector3 w = worldToCanvas(g);
        return new UnityEngine.Rect(w.x, w.y, 0, 0);
    }
}

/// <summary>
/// Shows a row of colored aura icons. setCount destroys the icons from the previous call and makes
/// c copies of the shared aura image as children. Set color and grow_direction before setCount,
/// because they only affect icons created afterwards.
/// </summary>
[System.Serializable]
public class TAuraDisplay : UnityEngine.MonoBehaviour
{
    [System.NonSerialized]
    public UnityEngine.Color color = UnityEngine.Color.red;
    [System.NonSerialized]
    public float grow_direction;

    private System.Collections.Generic.List<UnityEngine.GameObject> auras = new System.Collections.Generic.List<UnityEngine.GameObject>();

    public virtual void setCount(int c)
    {
        UnityEngine.GameObject icon = null;
        foreach (UnityEngine.GameObject each in this.auras)
        {
            UnityEngine.Object.Destroy(each);
        }
        auras.Clear();

        // Icons sit at x = grow_direction * i, so grow_direction -4 with c = 3 gives x of 0, -4
        // and -8; c of zero or less leaves the row empty.
        for (int i = 0; i < c; i++)
        {
            icon = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Battle.UI.windows.res.aura_display_img, this.transform.position, this.transform.rotation);
            icon.transform.SetParent(this.transform);
            icon.transform.localScale = UnityEngine.Vector3.one;
            (icon.transform as UnityEngine.RectTransform).anchoredPosition = new UnityEngine.Vector2(grow_direction * i, 0);
            ((UnityEngine.UI.Image)icon.GetComponent(typeof(UnityEngine.UI.Image))).color = this.color;
            auras.Add(icon);
        }
    }
}

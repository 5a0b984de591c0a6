//This class is the bar where current value is shown. You can set maximal width and height of the bar.
[System.Serializable]
public class TProgressBar : UnityEngine.MonoBehaviour
{

    //Maximal visible width of the bar. Is set in setup or manualy and is used in resize function.
    public double w;

    //Maximal visible height of the bar. Is set in setup or manualy and is used in resize function.
    public double h;

    //There are 3 levels of the bar. First level is the background, second is progress and third id border. There are constants for each level.
    public UnityEngine.UI.Image[] bar;
    /// <summary>
    /// Background index; left unset, so it is 0.
    /// </summary>
    [System.NonSerialized]
    public static int backgroudID;

    [System.NonSerialized]
    private static float speed = 0.75f;
    [System.NonSerialized]
    public static int progressID = 1;
    [System.NonSerialized]
    public static int borderID = 2;

    private float visibleValue = 1;
    public float fvalue = 0.5f;
    /// <summary>
    /// Sets the target only; Update animates the visible fill toward it.
    /// </summary>
    public virtual float value
    {
        get
        {
            return this.fvalue;
        }
        set
        {
            this.fvalue = value;
        }
    }

    public void Start()
    {
        // Visible fill snaps to the starting value at once instead of animating from 1.
        this.resize();

        this.value = this.fvalue;

        this.visibleValue = this.fvalue;

        this.bar[progressID].fillAmount = this.visibleValue;
    }

    public void Update()
    {
        // Fill moves at a fixed rate in either direction and is clamped so it lands exactly on the
        // target.
        if (this.visibleValue != this.fvalue)
        {
            if (this.visibleValue > this.fvalue)
            {
                this.visibleValue -= speed * UnityEngine.Time.deltaTime;
                if (this.visibleValue < this.fvalue)
                    this.visibleValue = this.fvalue;
                this.bar[progressID].fillAmount = this.visibleValue;
            }
            else
            {
                this.visibleValue += speed * UnityEngine.Time.deltaTime;
                if (this.visibleValue > this.fvalue)
                    this.visibleValue = this.fvalue;
                this.bar[progressID].fillAmount = this.visibleValue;
            }
        }
    }

    /// <summary>
    /// Applies w and h to all three layers. Call it again after changing them after Start.
    /// </summary>
    public virtual void resize()
    {
        foreach (UnityEngine.UI.Image each in this.bar)
        {
            each.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, (float)this.w);
            each.rectTransform.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, (float)this.h);
        }
    }
}

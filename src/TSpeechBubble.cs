/// <summary>
/// Speech bubble whose RectTransform is sized to its text.
/// </summary>
[System.Serializable]
public class TSpeechBubble : UnityEngine.MonoBehaviour
{
    [System.NonSerialized]
    private static float min_x = 50;
    
    [System.NonSerialized]
    private static float min_y = 50;
    
    [System.NonSerialized]
    private static float max_x = 150;
    
    [System.NonSerialized]
    private static float max_y = 150;
    
    [System.NonSerialized]
    private static float border_x = 50;
    
    [System.NonSerialized]
    private static float border_y = 50;
    
    public UnityEngine.UI.Text text;

    public void Start()
    {

    }

    public void Update()
    {

    }

    /// <summary>
    /// The text's preferred size is clamped to 50..150 per axis and 50 of border is added, so the
    /// bubble is always 100..200 wide and high. Preferred width 30 becomes 50, then 100.
    /// </summary>
    public virtual void setText(string s)
    {
        this.text.text = s;
        float w = this.text.preferredWidth;
        float h = this.text.preferredHeight;

        if (w < min_x) w = min_x;
        if (w > max_x) w = max_x;
        if (h < min_y) h = min_y;
        if (h > max_y) h = max_y;

        (this.transform as UnityEngine.RectTransform).sizeDelta = new UnityEngine.Vector2(w + border_x, h + border_y);
    }
}

/// <summary>
/// Sprite flash that fades in for the first half of max seconds and fades out for the second half,
/// then destroys its own object. Start scales the sprite so its bounds measure targetSize units on
/// each axis.
/// </summary>
[System.Serializable]
public class TEffectSimple : UnityEngine.MonoBehaviour
{
    [System.NonSerialized]
    private static float max = 1;
    [System.NonSerialized]
    private static float targetSize = 1;

    private float pos = 0;
    private float hmax;

    public UnityEngine.SpriteRenderer spr;

    public void Start()
    {
        this.hmax = max / 2;
        if (this.spr.sprite != null)
        {
            float x = this.spr.sprite.bounds.size.x;
            float y = this.spr.sprite.bounds.size.y;
            // A sprite 2 by 4 units gets scale (0.5, 0.25, 1) and ends up 1 by 1; without a sprite
            // the scale is left unchanged.
            this.transform.localScale = new UnityEngine.Vector3(targetSize / x, targetSize / y, 1);
        }
    }

    public void Update()
    {
        this.pos += UnityEngine.Time.deltaTime;
        if (this.pos <= this.hmax)
        {
           // Both branches reduce to pos / hmax: with hmax 0.5, pos 0.25 gives alpha 0.5 rising,
           // and pos 0.75 gives 1 - 0.25 / 0.5 = 0.5 falling.
           float alpha = this.pos / (this.hmax / 100) / 100;
            var c = this.spr.color;
            c.a = alpha;
            this.spr.color = c;
        }
        else
        {
            var alpha = 1 - (this.pos - this.hmax) / (this.hmax / 100) / 100;
            var c = this.spr.color;
            c.a = alpha;
            this.spr.color = c;
        }
        if (this.pos >= max)
            UnityEngine.Object.Destroy(this.gameObject);
    }
}

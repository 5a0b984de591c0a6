/// <summary>
/// Floating combat text. Start writes value into the sibling Text and picks its color from
/// Config.TextColors by the enum's integer, so both must be set before the first frame. Update
/// drifts it and destroys it after 1.2 seconds, about 0.24 units along x and z.
/// </summary>
[System.Serializable]
public class TCombatText : UnityEngine.MonoBehaviour
{
    public string value;
    public Config.TextColor color;
    [System.NonSerialized]
    private static float lifeTime = 1.2f;
    [System.NonSerialized]
    private static UnityEngine.Vector3 speed = new UnityEngine.Vector3(0.2f, 0, 0.2f);
    private float time = 0;

    public void Start()
    {
        UnityEngine.UI.Text t = (UnityEngine.UI.Text)this.GetComponent(typeof(UnityEngine.UI.Text));
        t.text = this.value;
        t.color = Config.TextColors[(int)color];
    }

    public void Update()
    {
        this.transform.position += speed * UnityEngine.Time.deltaTime;
        this.time += UnityEngine.Time.deltaTime;
        if (this.time >= lifeTime)
            UnityEngine.GameObject.Destroy(this.gameObject);
    }
}

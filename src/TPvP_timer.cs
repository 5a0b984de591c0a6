/// <summary>
/// Fill countdown: setTimer(t) records the duration, and Update fills img from 0 toward 1 as time
/// runs out, then clears it. A time of -1 marks it idle.
/// </summary>
[System.Serializable]
public class TPvP_timer : UnityEngine.MonoBehaviour
{
    private float time = -1;
    private float start = -1;
    public UnityEngine.UI.Image img;

    public void Start()
    {
        this.clearTimer();
    }

    public virtual void setTimer(float t)
    {
        this.clearTimer();
        this.start = t;
        this.time = t;
    }

    public virtual void clearTimer()
    {
        this.img.fillAmount = 0;
        this.time = -1;
    }

    public void Update()
    {
        if (this.time > 0)
        {
            this.time -= UnityEngine.Time.deltaTime;
            // With t 10, after 4 seconds time is 6 and fill is 0.4.
            if (this.time > 0)
                this.img.fillAmount = 1 - (this.time / this.start);
            else
                this.clearTimer();
        }
    }
}

/// <summary>
/// Component with empty Start and Update and no state.
/// </summary>
[System.Serializable]
public class TTurnPanel_npc : UnityEngine.MonoBehaviour
{
    public void Start()
    {
    }

    

    public void Update()
    {
    }
}

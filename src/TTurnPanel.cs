/// <summary>
/// Holds an npc prefab and an npcs list; setOrder, setTurn, Start and Update have empty bodies, so
/// calling them has no effect.
/// </summary>
[System.Serializable]
public class TTurnPanel : UnityEngine.MonoBehaviour
{

    public UnityEngine.GameObject npc;

    private System.Collections.Generic.List<TTurnPanel_npc> npcs = new System.Collections.Generic.List<TTurnPanel_npc>();

    public void Start()
    {

    }

    public virtual void setOrder(System.Collections.Generic.List<TNpc> data)
    {

    }

    public virtual void setTurn(int t)
    {

    }

    public void Update()
    {

    }
}

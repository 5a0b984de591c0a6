/// <summary>
/// Builds and drives the overlay above one NPC. setup instantiates the hp bar, turn-number badge,
/// buff and debuff aura rows and a hidden speech bubble as children. It must run before isEnemy,
/// isTurn, setTurn, setAuraCount or hp, which all dereference what it creates. isTurn colors the
/// model outline from isEnemy, so set isEnemy first. combatText spawns short-lived floating
/// numbers.
/// </summary>
[System.Serializable]
public class TNpcCanvas : UnityEngine.MonoBehaviour
{

    public UnityEngine.GameObject CombatText;

    public UnityEngine.GameObject ProgressBar;

    public UnityEngine.GameObject TurnNumBar;

    public UnityEngine.GameObject auraDisplay;

    private TAuraDisplay auras_buff;

    private TAuraDisplay auras_debuff;

    public UnityEngine.GameObject speechBubble;

    public TNpc owner;

    private TProgressBar hpBar;

    private TOutline outline;

    private UnityEngine.UI.Text turn_num;

    private TSpeechBubble speech;

    private bool fenemy = false;

    /// <summary>
    /// Setting this recolors the hp bar's background and progress layers to the friend or enemy
    /// palette.
    /// </summary>
    public virtual bool isEnemy
    {
        get
        {
            return fenemy;
        }
        set
        {
            this.hpBar.bar[TProgressBar.backgroudID].color = (!value) ? Config.Npc_hp_bar_friend_back : Config.Npc_hp_bar_enemy_back;
            this.hpBar.bar[TProgressBar.progressID].color = (!value) ? Config.Npc_hp_bar_friend_progress : Config.Npc_hp_bar_enemy_progress;
            fenemy = value;
        }
    }

    private bool fturn;

    /// <summary>
    /// Shows or hides the outline on the owner's model; the color is only updated when turning it
    /// on.
    /// </summary>
    public virtual bool isTurn
    {
        get
        {
            return fturn;
        }
        set
        {
            this.outline.visible = value;
            if (value)
                this.outline.color = (!this.isEnemy) ? Config.Npc_turn_outline_color_friend : Config.Npc_turn_outline_color_enemy;

            fturn = value;
        }
    }

    /// <summary>
    /// A positive i shows the badge with that number in invariant digits; zero or less hides the
    /// badge's parent and keeps the old text.
    /// </summary>
    public virtual void setTurn(int i, UnityEngine.Color c)
    {
        this.turn_num.transform.parent.gameObject.SetActive((i > 0));
        if (i > 0)
        {
            this.turn_num.text = i.ToString(System.Globalization.CultureInfo.InvariantCulture);
            this.turn_num.color = c;
        }
    }

    /// <summary>
    /// Children are created in dependency order: the badge and aura rows are positioned from the hp
    /// bar's position and size, so the bar is set up first.
    /// </summary>
    public virtual void setup(TNpc owner)
    {
        this.owner = owner;
        UnityEngine.GameObject s = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.ProgressBar, this.transform.position, this.transform.rotation);
        s.transform.SetParent(this.gameObject.transform);
        s.transform.localScale = UnityEngine.Vector3.one;
        this.hpBar = (TProgressBar)s.GetComponent(typeof(TProgressBar));
        this.hpBar.w = Config.Npc_hp_bar_width;
        this.hpBar.h = Config.Npc_hp_bar_height;
        this.hpBar.bar[TProgressBar.borderID].color = UnityEngine.Color.black;
        this.outline = (TOutline)owner.Model.GetComponent(typeof(TOutline));
        this.outline.width = Config.Npc_turn_outline_width;

        s = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.TurnNumBar, this.hpBar.gameObject.transform.position, this.transform.rotation);
        s.transform.SetParent(this.gameObject.transform);
        s.transform.localScale = UnityEngine.Vector3.one;
        UnityEngine.Vector3 pos = s.transform.position;
        // Moves the badge left by half the bar width plus half its own width, each divided by 100:
        // bar width 100 and badge width 40 give 0.5 + 0.2 = 0.7.
        double d = pos.x - (this.hpBar.w / 200  + (s.transform as UnityEngine.RectTransform).sizeDelta.x / 200);
        pos.x = (float)d;
        s.transform.position = pos;
        this.turn_num = (UnityEngine.UI.Text)s.transform.Find("text").GetComponent(typeof(UnityEngine.UI.Text));
        // Starts with the badge hidden.
        setTurn(0, UnityEngine.Color.white);

        this.auras_buff = createAuraBar(this.hpBar.gameObject.transform.position, true);
        this.auras_debuff = createAuraBar(this.hpBar.gameObject.transform.position, false);

        this.speech = (TSpeechBubble)((UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.speechBubble, this.transform.position, this.transform.rotation)).GetComponent(typeof(TSpeechBubble));
        this.speech.transform.SetParent(this.gameObject.transform);
        this.speech.transform.localScale = UnityEngine.Vector3.one;
        this.speech.gameObject.SetActive(false);
    }

    public virtual TAuraDisplay createAuraBar(UnityEngine.Vector3 pos, bool buff)
    {
        UnityEngine.Color color = (!buff) ? Config.Npc_aura_display_debuff : Config.Npc_aura_display_buff;
        // Buff icons step right by 4 per icon and debuff icons step left, so the two rows grow
        // away from each other.
        float grow_direction = (!buff) ? -4 : 4;
        UnityEngine.GameObject bar = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.auraDisplay, pos, this.transform.rotation);
        bar.transform.SetParent(this.gameObject.transform);
        bar.transform.localScale = UnityEngine.Vector3.one;

        // Debuffs start at the bar's right edge (w / 200); buffs start at the left edge plus the
        // row's width / 100. With w 100 and row width 20, debuff shift is 0.5 and buff shift is
        // -0.3.
        float shift = (float)((!buff) ? this.hpBar.w / 200 : this.hpBar.w / -200 + (bar.transform as UnityEngine.RectTransform).sizeDelta.x / 100);

        bar.transform.position = new UnityEngine.Vector3(bar.transform.position.x + shift, bar.transform.position.y, bar.transform.position.z);

        // Lowers the row along z by half the bar height plus the row height, each divided by 100:
        // h 10 and row height 8 give 0.05 + 0.08 = 0.13.
        double z = bar.transform.position.z - (this.hpBar.h / 200 + (bar.transform as UnityEngine.RectTransform).sizeDelta.y / 100);
        UnityEngine.Vector3 temp = bar.transform.position;
        temp.z = (float)z;
        bar.transform.position = temp;

        TAuraDisplay display = (TAuraDisplay)bar.GetComponent(typeof(TAuraDisplay));
        display.color = color;
        display.grow_direction = grow_direction;
        return display;
    }

    public virtual void say(string s)
    {

    }

    public virtual void setAuraCount(int buff, int debuff)
    {
        // Caps each side only when the total exceeds twice the limit. With limit 5, buff 8 and
        // debuff 1 total 9, so all 8 show; buff 8 and debuff 4 total 12, giving 5 and 4.
        if (buff + debuff > Config.Npc_aura_display_limit * 2)
        {
            if (buff > Config.Npc_aura_display_limit)
                buff = Config.Npc_aura_display_limit;
            if (debuff > Config.Npc_aura_display_limit)
                debuff = Config.Npc_aura_display_limit;
        }

        this.auras_buff.setCount(buff);
        this.auras_debuff.setCount(debuff);
    }

    /// <summary>
    /// The spawned text reads value and color in its own Start, so they are assigned here before
    /// its first frame.
    /// </summary>
    public virtual void combatText(string value, Config.TextColor color)
    {
        UnityEngine.GameObject ctgo = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.CombatText, this.transform.position, this.transform.rotation);
        ctgo.transform.SetParent(this.transform);
        ctgo.transform.localScale = UnityEngine.Vector3.one;
        TCombatText ct = (TCombatText)ctgo.GetComponent(typeof(TCombatText));
        ct.value = value;
        ct.color = color;
    }

    public virtual void hp(float value)
    {
        // Zero or below hides the bar; the value is still stored.
        this.hpBar.gameObject.SetActive((value > 0));
        this.hpBar.value = value;
    }
}

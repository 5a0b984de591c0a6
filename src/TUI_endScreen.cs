/*
 * Builds the end-of-battle screen from both players' heroes. open sorts each side by damage dealt
 * and finds the highest damage on either side. fill then clones one row per hero with an icon, a
 * damage label and a bar scaled against that highest damage, and grows the scroll background to
 * fit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TUI_endScreen : TUIWindow
{
    [NonSerialized]
    public static float maxBarSize = 100, minBarSize = 38, h_step = 64;
    int maxD;
    public TUI_endScreen(object owner)
        : base(owner)
    {
        blockScreen = true;
        closeOnMissclick = false;
        createWindow(manager.res.screen_endGame);
    }

    /// <summary>
    /// The winner's units (or, in a draw, the viewing player's) on the left in the win colour, the
    /// other side's on the right, each side by damage done; the title tells win, draw or loss, and
    /// the button runs "next".
    /// </summary>
    public override void open()
    {
        TPlayer left = Battle.winner();
        if (left == null)
            left = Battle.viewPlayer();
        TPlayer right = Battle.otherPlayer(left);
        List<TNpc> l = sortList(left.heroes);
        // With no other player the right column is empty.
        List<TNpc> r = (right != null) ? sortList(right.heroes) : new List<TNpc>();
        // Starting at 1 keeps barSize from dividing by zero when nobody dealt damage.
        maxD = 1;
        foreach (TNpc n in l.Concat(r))
            if (n.info.statistic.damage > maxD)
                maxD = n.info.statistic.damage;
        fill(l, window.transform.Find("scroll_rec/bg/left") as RectTransform, true);
        fill(r, window.transform.Find("scroll_rec/bg/right") as RectTransform, false);
        bool win = (bool)data["win"];
        bool draw = (bool)data["draw"];
        window.transform.Find("title").GetComponent<Text>().text = Lang.menu(draw ? "draw" : win ? "win" : "lost").Get().value();
        window.transform.Find("damage_stat").GetComponent<Text>().text = Lang.menu("damage_stat").Get().value();
        window.transform.Find("next/text").GetComponent<Text>().text = Lang.menu("next").Get().value();
        window.transform.Find("next").GetComponent<Button>().onClick.AddListener(next);
    }

    /// <summary>
    /// Runs the "next" action, then closes the screen.
    /// </summary>
    public virtual void next()
    {
        ((Action)data["next"])();
        close();
    }

    int fsort(TNpc a, TNpc b)
    {
        // Returns 1 when a dealt less, so higher damage sorts first, for example 30, 12, 0.
        return (a.info.statistic.damage < b.info.statistic.damage) ? 1 : (a.info.statistic.damage > b.info.statistic.damage) ? -1 : 0;
    }
    public virtual List<TNpc> sortList(List<TNpc> heroes)
    {
        // Sorts a copy, so the player's hero list keeps its order.
        List<TNpc> ret = heroes.ToList();
        ret.Sort((a, b) => { return fsort(a, b); });
        return ret;
    }

    private float barSize(float d)
    {
        if (d < 0) d = 0;
        // For example, maxD 200 and damage 50 give 25, which is raised to the floor of 38; damage
        // 200 gives the full 100.
        float ret = d / maxD * maxBarSize;
        return ret > minBarSize ? ret : minBarSize;
    }

    void fill(List<TNpc> npcs, RectTransform nest, bool isLeft)
    {
        GameObject reference = isLeft ? manager.res.end_npc_l : manager.res.end_npc_r;
        ((Image)reference.transform.Find("progress_filler").GetComponent(typeof(Image))).color = isLeft ? Config.win_color : Config.lose_color;
        int i;
        for (i = 0; i < npcs.Count; i++)
        {
            GameObject clone = ((GameObject)UnityEngine.Object.Instantiate(reference,  Vector3.zero, nest.rotation));
            clone.transform.SetParent(nest);
            clone.transform.localScale = new Vector3(1, 1, 1);
            // Row i sits h_step × i below the nest's origin: 0, -64, -128 and so on.
            clone.transform.localPosition = new Vector3(0, -h_step * i,0);
            int damage = npcs[i].info.statistic.damage;
            
            Image icon = (Image)clone.transform.Find("icon").GetComponent(typeof(Image));
            icon.sprite = npcs[i].model.icon(isLeft);
            icon.SetNativeSize();

            RectTransform filler = clone.transform.Find("progress_filler").GetComponent<RectTransform>();
            filler.sizeDelta = new Vector2(barSize(damage), filler.sizeDelta.y);
            clone.transform.Find("progress_filler/text").GetComponent<Text>().text = damage.ToString();
        }
        RectTransform bg =  (RectTransform) window.transform.Find("scroll_rec/bg");
        // Five rows need 5 × 64 + 120 = 440. The background only grows, so after both fill calls
        // it fits the longer column.
        float res = i * h_step + 120;
        if(!(bg.sizeDelta.y >= res))
            bg.sizeDelta = new Vector2(bg.sizeDelta.x, res);
    }
}

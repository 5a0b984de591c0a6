/*
 * Describes an icon by name and tint, and turns the matching Resources texture into a sprite
 * pivoted at its centre. It then puts the tint and the sprite on a UI Image or a SpriteRenderer.
 * The sprite is built on the first request and cached.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class TSpellIcon
{
    public Color color;
    public string name;
    protected string sub;
    private Sprite ficon;

    public TSpellIcon()
    {
		this.color = Color.white;
        this.sub = "spell_";
        this.ficon = null;
    }

    public virtual Sprite sprite()
    {
        // A texture that is not found leaves the cache null, so every later call tries to load it
        // again.
        if ((ficon == null))
        {
            Texture2D texture = Resources.Load(this.sub + this.name) as Texture2D;
            ficon = ((texture == null) ? null : Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)));
        }
        return ficon;
    }
    public virtual void setupImage(Image ui)
    {
    ui.color = this.color;
    ui.sprite = this.sprite();
    }
    public virtual void setupImage(SpriteRenderer ui)
    {
    ui.color = this.color;
    ui.sprite = this.sprite();
    }
}

/*
 * Spell icon that loads its texture under the "aura_" resource prefix instead of "spell_".
 */
using System;

[Serializable]
public class TAuraIcon : TSpellIcon
{
    public TAuraIcon()
    {
        this.sub = "aura_";
    }
}

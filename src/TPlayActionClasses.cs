/*
 * Concrete battle events. In each, play may animate and then calls finish, either directly or as
 * an animation callback, and result writes the lasting state. Because TPlaySystem.add calls result
 * alone when the battle is not ready, result must set the end state without relying on play having
 * run. Each subclass reads its own keys from the data bag, such as npc, target, direction or
 * value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

    [Serializable]
    public class TA_Move : TPlayAction {
        public TA_Move() {}
        public override void play() {
            TNpc npc = data["npc"] as TNpc;
            TCell target = data["target"] as TCell;
            // finish is the move callback, so result snaps the npc onto the target position only
            // after the walk ends.
            npc.move(new TMoveInfo(target, finish));
        }
        public override void result() {
            TNpc npc = data["npc"] as TNpc;
            TCell target = data["target"] as TCell;
            npc.place(target.position);
        }
    }
    [Serializable]
    public class TA_Teleport : TPlayAction {
        public TA_Teleport() {}
        /// <summary>
        /// There is no animation here: the jump happens entirely in result.
        /// </summary>
        public override void play() {
            finish();
        }
        public override void result() {
            TNpc npc = data["npc"] as TNpc;
            TCell target = data["target"] as TCell;
            npc.place(target.position);
        }
    }
    [Serializable]
    public class TA_Rotate : TPlayAction {
        public TA_Rotate() {}
        /// <summary>
        /// Maps an input direction 0..5 to a model direction; for example 0 gives 3, 2 gives 2 and
        /// 5 gives 0. An index outside 0..5 throws IndexOutOfRangeException.
        /// </summary>
        [NonSerialized]
        static int[] directions = new int[]{3, 2, 2, 1, 0, 0}; //nb: only 0..5
        public override void play() {
            finish();
        }
        public override void result() {
            TNpc npc = data["npc"] as TNpc;
            // The stored value must be a boxed int; unboxing any other type throws
            // InvalidCastException.
            int direction = (int)this.data["direction"];
            npc.model.direction = directions[direction];
        }
    }
    [Serializable]
    public class TA_HpUpdate : TPlayAction {
        public TA_HpUpdate() {}
        public override void play() {
            TNpc npc = this.data["npc"] as TNpc;
            bool isDamage = (bool)this.data["isDamage"];
            // isDamage chooses between the damage and heal blink settings.
            npc.model.blink(!isDamage ? Config.Npc_blink_heal : Config.Npc_blink_damage, 0.4F);
            finish();
        }
        public override void result() {
            TNpc npc = this.data["npc"] as TNpc;
            int value = (int)this.data["value"];
            // Converts hp to a 0..1 fraction of the hp stat's max, e.g. 30 of max 120 gives
            // 30/1.2/100 = 0.25.
            npc.canvas.hp(value / (npc.info.stats.stat[(int)Stat.hp].max() / 100.0F) / 100.0F);
        }
    }
    [Serializable]
    public class TA_Effect : TPlayAction {
        public TCell cell;
        public TA_Effect() {}
        public override void play() {
            // An emitter is spawned only when an icon is given and prepare resolved a cell.
            // Otherwise the event just finishes.
            if(this.data["icon"] != null && cell != null) {
                GameObject emitter = (GameObject) GameObject.Instantiate(Battle.UI.windows.res.spellEffectEmmtitter, cell.position, Battle.UI.windows.res.spellEffectEmmtitter.transform.rotation);
                SpriteRenderer renderer = (emitter.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer);
                (this.data["icon"] as TSpellIcon).setupImage(renderer);
                Color color = renderer.color;
                // Alpha is zeroed so the emitter sprite starts fully transparent.
                color.a = 0;
                renderer.color = color;
            }
            finish();
        }
        public override void prepare() {
            // The type check matches only exactly TNpc, which uses the npc's cell. Any other
            // target goes through "as TCell", which yields null when it is not a TCell, and then
            // no emitter is spawned.
            cell = data["target"].GetType() == typeof(TNpc) ? (data["target"] as TNpc).info.position : data["target"] as TCell;
        }
    }
    [Serializable]
    public class TA_CombatText : TPlayAction {
        public TA_CombatText() {}
        public override void play() {
            TNpc npc = this.data["npc"] as TNpc;
            string text = this.data["text"] as string;
            // The colour name is parsed into Config.TextColor; Enum.Parse throws if the name is
            // unknown or null.
            Config.TextColor color = (Config.TextColor) Enum.Parse(typeof(Config.TextColor), this.data["color"] as string);
            npc.canvas.combatText(text, color);
            finish();
        }
    }
    [Serializable]
    public class TA_Animation : TPlayAction {
        public TA_Animation() {}
        public override void play() {
            TNpc npc = this.data["npc"] as TNpc;
            Anim animation = (Anim) Enum.Parse(typeof(Anim), this.data["animation"] as string);
            // Anim.None skips the model and finishes immediately.
            if(animation != Anim.None) npc.model.play(animation, finish);
            else finish();
        }
    }
    [Serializable]
    public class TA_Death : TPlayAction {
        public TA_Death() {}
        public override void play() {
            TNpc npc = this.data["npc"] as TNpc;
            npc.model.play(Anim.Death, finish);
        }
        public override void result() {
            TNpc npc = this.data["npc"] as TNpc;
            // Turns off the npc's agent and obstacle and hides its canvas, then replays the death
            // animation with no callback so the final pose holds even when play was skipped.
            npc.agent.enabled = false;
            npc.obstacle.enabled = false;
            npc.canvas.gameObject.SetActive(false);
            npc.model.play(Anim.Death, null);
        }
    }
    [Serializable]
    public class TA_UpdateUI : TPlayAction {
        public TA_UpdateUI() {}
        public override void play() {
            TPlayer player = this.data["player"] as TPlayer;
            TNpc npc = this.data["npc"] as TNpc;
            Battle.UI.update(player, npc);
            finish();
        }
        public override void prepare() {
            
        }
    }
	[Serializable]
	public class TA_Update_AuraDisplay : TPlayAction {
		public int buff, debuff;
		public TA_Update_AuraDisplay() {}
		/// <summary>
		/// The counts come from prepare, so the display shows the auras as they were when the event
		/// was queued, not when it plays.
		/// </summary>
		public override void result() {
			//nb: TNpc.Canvas.setAuraCount(buff,debuff)
			TNpc npc = this.data["npc"] as TNpc;
			npc.canvas.setAuraCount(buff, debuff);
		}
		public override void prepare() {
			TNpc npc = this.data["npc"] as TNpc;
			buff = 0;
			debuff =0;
			foreach(TAura aura in npc.info.stats.auraSystem.getAurasForDisplay())
				if(aura.debuff) debuff++;
				else
					buff++;
		}
	}
	[Serializable]
	public class TA_EndGame : TPlayAction {
		public TA_EndGame() {}
		public override void play() {
			finish();
		}
		public override void result() {
			// The fight's end handler runs before Battle.started is cleared.
			Battle.fight.sys_onEnd();
            Battle.started = false;
		}
	}

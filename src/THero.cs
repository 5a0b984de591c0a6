/*
 * Holds a hero's battle state: a cooldown set, a per-turn cast flag and a spell list. JSON output
 * carries only the runtime type name, and turnTick clears the cast flag and advances cooldowns.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

    [Serializable]
    public class THero {
        public TCooldowns cooldowns;
        public bool casted;
        public string[] spells;
        public THero() {
            cooldowns = new TCooldowns(null);
            spells = new string[] {
                "allShield"
            };
            // prepare is virtual and is called from this base constructor, so a subclass override
            // runs before that subclass's own constructor body.
            prepare();
        }
        public static THero fromJSON(JSONObject j) {
            return new THero();
        }
        public virtual void prepare() {}
        public virtual JSONObject toJSON() {
            JSONObject j = new JSONObject(JSONObject.Type.OBJECT);
            j.AddField("name", this.GetType().Name);
            return j;
        }
        public virtual void turnTick() {
            this.casted = false;
            this.cooldowns.tick();
        }
    }

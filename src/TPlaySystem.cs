/*
 * Runs battle events one at a time in the order they were added. add calls prepare, then either
 * applies result at once when the battle is not ready or appends the action. The first queued
 * action is started on the next frame. finished waits a frame, removes the action, recomputes
 * hold, then starts the next action or refreshes the field when the queue is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

    [Serializable]
    public class TPlaySystem {
        public List<TPlayAction> actions;
        bool hold;
        public TPlaySystem() {
            actions = new List<TPlayAction>();
        }
        public virtual IEnumerator finished(TPlayAction action) {
            yield return null;
            // An action no longer queued is ignored, so a second finish call cannot remove a
            // different action.
            if(actions.IndexOf(action) < 0) yield break;
            actions.Remove(action);
            updateHold();
            if(actions.Count > 0) actions[0].sysplay();
            else Battle.updateField();
        }
        public virtual bool empty() {
            return actions.Count == 0;
        }
        public virtual bool onHold() {
            return hold;
        }
        IEnumerator fplay(TPlayAction action) {
            yield return null;
            action.sysplay();
        }
        void updateHold() {
            // hold is true while any queued non-null action has its hold flag set.
            foreach(TPlayAction action in actions) if(action != null && action.hold) {
                hold = true;
                return;
            }
            hold = false;
        }
        public virtual void add(TPlayAction action) {
            action.prepare();
            if(!Battle.ready) {
                action.result();
                return;
            }
            this.actions.Add(action);
            updateHold();
            // Only the insert that makes the queue non-empty starts playback. Later actions wait
            // for the finished chain.
            if(actions.Count == 1) {
                Battle.updateField();
                BattleMap.field.StartCoroutine(fplay(actions[0]));
            }
        }
    }

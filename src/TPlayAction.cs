/*
 * Base type for one queued battle event. Set fills a key-value bag that subclasses read. play
 * shows the event and must end by calling finish. finish applies result, then hands the action to
 * Battle.playSystem.finished through a coroutine on BattleMap.field. hold marks actions that make
 * the play system report itself on hold.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/*! @brief Система показа игровых событий. */

    [Serializable]
    public class TPlayAction {
        protected Dictionary<string,object> data;
        public bool hold;
        public TPlayAction() {
            data = new Dictionary<string,object>();
            hold = true;
        }
        public virtual void play() {
            // By default play finishes at once, so an event without visuals only needs to override
            // result.
            finish();
        }
        public virtual void sysplay() {
            play();
        }
        /// <summary>
        /// Overwrites any existing key and returns this, so calls can be chained.
        /// </summary>
        public virtual TPlayAction Set(string key, object value) {
            this.data[key] = value;
            return this;
        }
        public virtual void finish() {
            this.result();
            BattleMap.field.StartCoroutine(Battle.playSystem.finished(this));
        }
        public virtual void finish(float delay) {
            // Waits the given number of seconds in a coroutine, then runs the normal finish.
            BattleMap.field.StartCoroutine(this.fdelayFinish(delay));
        }
        public virtual void result() {}
        public virtual void prepare() {}
        IEnumerator fdelayFinish(float delay) {
            yield return new WaitForSeconds(delay);
            finish();
        }
    }

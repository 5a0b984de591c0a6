/*
 * Defines the PvP network requests, each built on TPost with an endpoint name and form fields.
 * Login fills Game.pvp and, if the server reports a game already running, opens the arena and
 * posts a connect request. Joining the queue sets repeat. Once the server reports a game, the menu
 * switches to its connect state. Connect builds a TPvPFight from the two teams and starts a
 * TPvPMode. Sending a move pauses turn checks until the reply, while TTurnCheck repeats and
 * replays the actions it receives into Battle.actions.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

    [Serializable]
    public class TLoadPvP : TPost {
        public TLoadPvP() : base("login") {
            Set("os",Application.platform.ToString());
        }
        public override void ok() {
            // The result is compared as the text "true", not read as a boolean.
            if(j["result"].str == "true") {
                Game.pvp = new TPvP();
                Game.pvp.win = (int) j["win"].n;
                Game.pvp.lost = (int) j["lost"].n;
                Game.pvp.timer = (int) j["turn_timer"].n;
                Game.pvp.q_wait_time = (int) j["q_time"].n;
                // A game already in progress skips the queue: the arena opens and a connect
                // request is posted at once.
                if(j["game"].b) {
                    Game.menu().openArena();
                    TNet.post(new TStartPvP());
                }
            } else {
                Game.pvp = null;
            }
            // Runs after both branches, so the arena button is enabled only when login produced a
            // TPvP.
            if(Game.menu() != null)
                Game.menu().setArenaReady(Game.pvp != null);
        }
    }
    [Serializable]
    public class TPvPQueue : TPost {
        public bool enter;
        /// <summary>
        /// Joining sends the battle-order team and sets repeat. Leaving sends leave=1 once.
        /// </summary>
        public TPvPQueue(bool enter) : base("q") {
            this.enter = enter;
            if(enter) {
                repeat = true;
                Set("team",Settings.current().getBattleorder().toJSON().ToString());
            } else Set("leave","1");
        }
        public override void ok() {
            // The team field is dropped after the first reply, so any later send of this request
            // no longer carries it.
            if(enter) Remove("team");
            if(j["game"].b) {
                // A reported game sets interrupt and moves the menu's queue state to connect.
                interrupt = true;
                if(Game.menu() != null)
                    Game.menu().queueSet(PvPq.connect);
            }
            if(Game.menu() != null)
                Game.menu().queueButtonUpd(false);
        }
    }
    [Serializable]
    public class TStartPvP : TPost {
        public TStartPvP() : base("game") {
            Set("cmd","connect");
        }
        public override void ok() {
            TBattleMap map = TBattleMap.Find(j["map"].str);
            TBattleOrder t1 = TBattleOrder.fromJSON(j["team1"]), t2 = TBattleOrder.fromJSON(j["team2"]);
            int myteam = (int)j["myteam"].n;
            // The team whose number matches myteam is the local Player and the other is online.
            // For example, myteam 2 makes t1 online and t2 Player.
            t1.AI = myteam==1?AITypes.Player:AITypes.online;
            t2.AI = myteam==2?AITypes.Player:AITypes.online;
            // Team 2 is placed on the right side, whichever team is local.
            t2.isLeft = false;
            string id = j["game"].str.Trim();
            TPvPFight fight = (TPvPFight)new TPvPFight().setup(map, new TBattleOrder[]{t1, t2}, id);
            Game.openMode(new TPvPMode(fight));
            Game.mode.play();
        }
    }
    [Serializable]
    public class TSendAction : TPost {
        public TSendAction(string turn, int turn_num) : base("game") {
            Set("cmd","move");
            Set("turn",turn);
            Set("turn_num",turn_num);
        }
        /// <summary>
        /// Turn checking is turned off while the move is in flight. ok turns it back on unless the
        /// server answers turn -1, which returns to the menu with net_error.
        /// </summary>
        public override void start() {
            net.checkTurns(false);
        }
        public override void ok() {
            if(j["turn"].n == -1){ Game.toMenu(Lang.menu("net_error").Get().value());
            } else net.checkTurns(true);
        }
        public override void error() {
            // On a request error during an active battle, the battle ends and Battle.end receives
            // the human player.
            if(Battle.active()) Battle.end(Battle.humanPlayer());
        }
    }
    [Serializable]
    public class TTurnCheck : TPost {
        public TTurnCheck() : base("game") {
            Set("cmd","turns");
            repeat = true;
        }
        public override void ok() {
            // An empty turns string means there are no new actions to replay.
            if(j["turns"].str != string.Empty) {
                string actions = j["turns"].str;
                string[] all = null;
                // Without a separator the whole string is treated as one action.
                if(actions.IndexOf(TFieldActions.separator) < 0) all = new string[] { actions };
                else all = actions.Split(TFieldActions.separator);
                foreach(string action in all) {
                    TFieldAction act = new TFieldAction(action);
                    // Replayed actions are flagged with network_send = false before being
                    // performed.
                    act.network_send = false;
                    Battle.actions.perform(act);
                }
            }
        }
        public override void error() {

        }
        public override void beforeSend() {
            // Refreshed before every send, so "from" always matches the current length of the
            // action log.
            Set("from", Battle.actions.log.Count);
        }
    }

/*
 * Base for network requests. link names the endpoint and data holds form fields, which the Set
 * overloads always store as strings. The resendOnFail, repeat and interrupt flags, with a default
 * repeat interval of 2.5, describe how the request should be resent. Subclasses read the reply
 * from j in ok and override the start, beforeSend, fail and error hooks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

    [Serializable]
    public class TPost {
        public Dictionary<string,string> data;
        public string link;
        public TNet net;
        public bool resendOnFail, interrupt, repeat;
        public float repeatTime;
        public JSONObject j;
        public int fail_count;
        public TPost(string link) {
            this.link = link;
            data = new Dictionary<string,string>();
            resendOnFail = true;
            repeatTime = 2.5F;
        }
        //wrapper
        public virtual void ok() {}
        public virtual void fail() {}
        public virtual void start() {}
        public virtual void beforeSend() {}
        public virtual void error() {}
        public virtual TPost Set(string k, string v) { data[k] = v; return this; }
        /// <summary>
        /// Integers are stored as their decimal text through Convert.ToString.
        /// </summary>
        public virtual TPost Set(string k, int v) { data[k] = Convert.ToString(v); return this; }
        /// <summary>
        /// Booleans are stored as the text "true" or "false".
        /// </summary>
        public virtual TPost Set(string k, bool v) { data[k] = (v ? "true" : "false"); return this; }
        public virtual TPost Remove(string k) { data.Remove(k); return this; }
    }

/*
 * Sends form posts to the server as coroutines running on the single live TNet component. post
 * attaches that component to a TPost and starts fpost. fpost adds device identifiers and the
 * version, posts to Config.server_url plus the link, and routes a JSON answer to error or ok. A
 * transport failure goes to fail, with an optional resend. checkTurns keeps at most one TTurnCheck
 * posted, cancelling the previous one through its interrupt flag.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Boo.Lang;


[Serializable]
public class TNet:MonoBehaviour{
	
	[NonSerialized]
	private static TNet finstance;
	
	[NonSerialized]
	private TTurnCheck turnCheck;
	
	public static string key(){
		return sha1(SystemInfo.deviceUniqueIdentifier);
	}
	
	public static int Key(){
		return Animator.StringToHash(SystemInfo.deviceUniqueIdentifier);
	}
	
	/// <summary>
	/// Appends ".php" when it is missing, so "login" becomes server_url + "login.php".
	/// </summary>
	public static string url(string s){
		if(!s.EndsWith(".php")) s=s + ".php";
		return Config.server_url + s;
	}
	
	public static void post(TPost p){
		var net = instance();
		if(net!=null){
			p.net=net;
			p.start();
			net.StartCoroutine(net.fpost(p));
		}
		else Debug.LogWarning("Drop data to " + p.link + " due no NET object.");
	}
	
	private IEnumerator fpost(TPost p){
		if(p.interrupt) yield break;
		var form=new WWWForm();
		form.AddField("pid",key());
		form.AddField("s",Key());
		form.AddField("v",Config.version);
		p.beforeSend();
		var send=String.Empty;
		foreach(KeyValuePair<string,string> k in p.data){
			form.AddField(k.Key,k.Value);
			send+="#"+k.Key+"="+k.Value;
		}
		Debug.Log("NET Send [" + p.link + "]: "+send);
		var www=new WWW(url(p.link),form.data,form.headers);
		yield return www;
		// Checked again after the wait because interrupt may have been set while the request was
		// in flight. A cancelled post then gets no callbacks and does not repeat.
		if(p.interrupt) yield break;
		if(String.IsNullOrEmpty(www.error)){
			Debug.Log("NET Answer: " + www.text);
			p.j=new JSONObject(www.text);
			if(p.j.HasField("error")) p.error();
			else p.ok();
			if(p.repeat){
				yield return new WaitForSeconds(p.repeatTime);
				post(p);
			}
		}
		else{
			Debug.LogWarning("RESEND data to " + p.link + " due ERROR: "+www.error);
			p.fail_count++;
			p.fail();
			// After three failures during a networked battle, this returns to the menu with an
			// error text and stops resending.
			if(p.fail_count>=3 && Battle.active() && Battle.net!=null){
				Game.toMenu(Lang.menu("net_error").Get().value());
				yield break;
			}
			if(p.resendOnFail){
				if(Config.net_resend_delay>0) yield return new WaitForSeconds(Config.net_resend_delay);
				post(p);
			}
		}
	}
	
	public static string sha1(string input){
		var sha1=new SHA1CryptoServiceProvider();
		var hash=sha1.ComputeHash(Encoding.UTF8.GetBytes(input));
		var sb=new StringBuilder();
        foreach (var b in hash)
            sb.AppendFormat("{0:x2}", b);
        return sb.ToString();
	}
	
	public static TNet instance(){return finstance;}
	
	public virtual void Awake() {
		finstance=this;
	}
	
	public virtual void checkTurns(bool b){
		if(turnCheck!=null){
			turnCheck.interrupt=true;
			turnCheck=null;
		}
		if(b){
			turnCheck=new TTurnCheck();
			post(turnCheck);
		}
	}
	
	public virtual void OnDisable(){
		// Clearing the static reference makes later post calls log a warning and drop their data
		// instead of starting coroutines on a disabled object.
		finstance=null;
		checkTurns(false);
	}
	
	public virtual void Main(){}
}

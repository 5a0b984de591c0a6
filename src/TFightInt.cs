/*
 * Drives Battle.fight from inside the battle scene. Start registers this component as the fight's
 * game. One frame later it sends "load" and creates the battle, and on the frame after that it
 * restores the save, sends "ready" and dismisses the loading screen. Update forwards every frame
 * to the fight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class TFightInt : MonoBehaviour {

	public virtual void Start()
	{
		Battle.fight.game = this;
		StartCoroutine(doLoad());
	}
	public virtual IEnumerator doLoad()
	{
		yield return null;
		Battle.fight.sys_event("load");
		Battle.create();
		StartCoroutine(doReady());
	}
	public virtual void Update()
	{
		Battle.fight.Update();
	}
	public virtual IEnumerator doReady()
	{
		yield return null;
		Battle.getReady(Battle.fight.save);
		Battle.fight.sys_event("ready");
		LoadingScreen.setReady();
	}
	public virtual void  doStart()
	{
		Battle.start();
		Battle.fight.sys_event("start");
	}
}

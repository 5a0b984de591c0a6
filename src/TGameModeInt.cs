/*
 * Forwards Unity's Awake, Start and Update calls to the current Game.mode.
 */
using UnityEngine;

[System.Serializable]
public class TGameModeInt : MonoBehaviour {
	public virtual void Awake()
	{
		Game.mode.onAwake();
	}
	public virtual void Start()
	{
		Game.mode.onStart();
	}
	public virtual void  Update()
	{
		Game.mode.Update();
	}
}

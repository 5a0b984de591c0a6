/*
 * If Settings.openLast() reports failure, creates new-game settings, then sets three seen flags to
 * true and calls Game.resume() one frame later from a coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TGameStart : MonoBehaviour
{
  public TGameStart()
  {
  }

  public virtual void Start()
  {
    if (!Settings.openLast()) Settings.createForNewGame();

    Settings.Bool("trial_seen", true);
    Settings.Bool("arena_seen", true);
    Settings.Bool("team_seen", true);

    StartCoroutine(fstartGame());
  }

  public virtual IEnumerator fstartGame()
  {
    yield return null;
    Game.resume();
  }

  public virtual void Update()
  {
  }

  public virtual void OnDisable()
  {
  }

  public virtual void Main()
  {
  }
}

/*
 * Spins its object about the z axis at 90 degrees per second, independent of frame rate.
 */
using UnityEngine;

[System.Serializable]
public class UIRoundLoadAnim:MonoBehaviour{
  public virtual void Start(){
  }
  
  public virtual void Update () {
    transform.Rotate( new Vector3(0,0,90)*Time.deltaTime );
  }
}

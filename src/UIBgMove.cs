/*
 * Background sprite that drifts towards random points at 0.25 units per second. It picks a new
 * point once it is within 0.1 units, so it keeps wandering without showing its edges.
 */
using UnityEngine;

[System.Serializable]
public class UIBgMove:MonoBehaviour{
  public SpriteRenderer sprRndr;
  public Vector3 target;
  public virtual void Start(){ transform.position = randomDot(); target = randomDot(); }

  public virtual Vector3 randomDot(){
    int width  = Camera.main.pixelWidth;
    int height = Camera.main.pixelHeight;
    // Sprite overhang past the screen, treating 100 pixels as 1 unit. A 25.6-unit sprite on a
    // 1920-pixel camera leaves 640, so x ranges over ±320 pixels, or ±3.2 units.
    int without_width  = (int)(sprRndr.bounds.size.x * 100 - width);
    int without_height = (int)(sprRndr.bounds.size.y * 100 - height);

    float x = Random.Range(-without_width/2f,without_width/2f );
    float y = Random.Range(-without_height/2f,without_height/2f );
    
    return new Vector3(x/100, y/100, 0);
  }

  public virtual void Update(){
    float step = Time.deltaTime * 0.25f;
    this.transform.position = Vector3.MoveTowards(this.transform.position, target, step);
    if(Vector3.Distance(this.transform.position, target) < 0.1f)
      target = randomDot();
  }
}

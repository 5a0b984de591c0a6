/*
 * Text label that, each time it is enabled, shows the current settings slot as a Roman numeral.
 * toRomanNumber covers only 1 to 4 and returns an empty string for any other value.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TMenu_getTeamNum:MonoBehaviour{
  public virtual void Start(){
  }
  public virtual void OnEnable() {
    (GetComponent(typeof(Text)) as Text).text = toRomanNumber(Settings.current().id+1);
  }
  public static string toRomanNumber(int i){
    switch(i){
    case 1: return "I";
    case 2: return "II";
    case 3: return "III";
    case 4: return "IV";
    default: return string.Empty;
    }
  }  
}

/*
 * A fight subclass that adds nothing to TFight.
 */
using UnityEngine;

[System.Serializable]
public class TScenarioFight : TFight {

}

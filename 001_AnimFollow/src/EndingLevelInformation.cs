/*
 * Holds a public picked-money count on a component.
 */
using UnityEngine;

public class EndingLevelInformation : MonoBehaviour {

    public int pickedMoney;
    
}

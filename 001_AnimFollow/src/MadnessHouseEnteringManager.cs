/*
 * Portal trigger that asks the effect manager to move the object named Player into or out of the
 * madness house.
 */
using UnityEngine;

public class MadnessHouseEnteringManager : MonoBehaviour
{
    public bool enterPortal;
    public bool exitPortal;

    MadnessEffectManager madnessEffectManager;

    void Start () {
        madnessEffectManager = GameObject.Find ("MadnessEffectManager").GetComponent<MadnessEffectManager> ();
    }

    void OnTriggerEnter (Collider other)
    {
        if (other.GetComponent<Collider> ().gameObject.name == "Player") {
            // If both flags are set, enterPortal wins; with neither set, the trigger does nothing.
            if (enterPortal) {
                madnessEffectManager.EnablePlayerTransferToMadnessHouse ();
            } else if (exitPortal) {
                madnessEffectManager.EnablePlayerReturnToNormalGame ();
            }
        }
    }
}

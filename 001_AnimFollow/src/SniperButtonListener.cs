/*
 * Passes sniper UI actions on to the rifle, the enemy spawner and the sniper character's animator.
 * SetIndexCameraFromGun switches between camera 0 and camera 1, and each choice sets the swipe
 * divider, the sniper house's visibility and the crouch state. Shoot tells the spawner and the
 * rifle, then pulses the Shoot animator parameter.
 */
using System.Collections;
using UnityEngine;

public class SniperButtonListener : MonoBehaviour {
    public GameObject sniperRifle;
    private SwipeRotation swipeRotation;
    public int indexCamera;
    private EnemyOrdeSpawner enemyOrdeSpawner;
    private MeshRenderer sniperHouseRenderer;
    private Animator sniperDanielAnimator;
    /// <summary>
    /// Mirrors the Crouched animator parameter set in SetIndexCameraFromGun; it starts true,
    /// matching camera 0.
    /// </summary>
    public bool crouched = true;

    void Start() {
        swipeRotation = GameObject.FindGameObjectWithTag("Player").GetComponent<SwipeRotation>();
        sniperDanielAnimator = GameObject.Find("Daniel_Rigged_Sniper").GetComponent<Animator>();
        enemyOrdeSpawner = GameObject.Find("OrdeEnemySpawner").GetComponent<EnemyOrdeSpawner>();
        // The sniper house is optional: without a SniperHouse-tagged object the renderer stays
        // null, and later show and hide calls skip it.
        if (GameObject.FindGameObjectWithTag("SniperHouse")) {
            sniperHouseRenderer = GameObject.FindGameObjectWithTag("SniperHouse").GetComponent<MeshRenderer>();
            sniperHouseRenderer.enabled = true;
        }
    }

    public void Zoom() {
        sniperRifle.SendMessage("Zoom");
    }

    /// <summary>
    /// Index 1 sets the divider to 20, hides the house and stands the character up. Index 0
    /// restores divider 2, shows the house, crouches and pulses Reload. Any other index only stores
    /// the value.
    /// </summary>
    public void SetIndexCameraFromGun(int _index) {
        indexCamera = _index;
        if (indexCamera == 1) {
            swipeRotation.sniperDivider = 20f;
            if (sniperHouseRenderer) {
                sniperHouseRenderer.enabled = false;
            }
            sniperDanielAnimator.SetBool("Crouched", false);
            crouched = false;
        } else if (indexCamera == 0) {
            swipeRotation.sniperDivider = 2f;
            if (sniperHouseRenderer) {
                sniperHouseRenderer.enabled = true;
            }
            crouched = true;
            sniperDanielAnimator.SetBool("Crouched", true);
            StartCoroutine(Cor_Anim_SetBoolOnAndOff("Reload"));
        }
    }

    public void Shoot() {
        enemyOrdeSpawner.SniperShoot();
        sniperRifle.SendMessage("Shoot");
        // With an index other than 0 or 1, no Shoot animation plays, though the spawner and the
        // rifle are still told.
        if (indexCamera == 1) {
            StartCoroutine(Cor_Anim_SetBoolOnAndOff("Shoot"));
            
        }else if (indexCamera == 0) {
            StartCoroutine(Cor_Anim_SetBoolOnAndOff("Shoot"));
        }
    }

    /// <summary>
    /// Pulses an animator bool: true now, false 0.25 seconds later, so a transition that waits on
    /// it can fire once.
    /// </summary>
    IEnumerator Cor_Anim_SetBoolOnAndOff(string _boolParameterName) {
        sniperDanielAnimator.SetBool(_boolParameterName, true);
        yield return new WaitForSeconds(0.25f);
        sniperDanielAnimator.SetBool(_boolParameterName, false);
    }
}

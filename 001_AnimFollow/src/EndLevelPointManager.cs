/*
 * Ends the level when the player, meaning an object tagged "Player" or named
 * "PlayerHeadForEnemies", stays inside this trigger. Start caches components from the game
 * controller, the player and the "PlayerSphereCollider" object, and OnTriggerStay then decides
 * from the alerted-guard count. The level finishes when no guards are alerted and the player can
 * be discovered, or, when a TutorialGunAmmoAutomaticPicker is attached, even while guards are
 * alerted. Finishing shows the mission-complete dialogue, stops movement, input and GUI, and
 * disables this collider. Otherwise a warning that the level cannot be finished is shown once.
 */
using UnityEngine;

public class EndLevelPointManager : MonoBehaviour {
    EndLevelController endLevelController;
    GameObject gameController;
    ShaderManager shaderManager;
    GameObject player;
    TouchLogic touchLogic;
    SwipeRotation swipeRotation;
    ActionTimerManager actionTimerManager;
    DialogueSystem dialogueSystem;
    TakeControlOfGuardManager takeControlOfGuardManager;
    DoneLastPlayerSighting doneLastPlayerSighting;
    /// <summary>
    /// Keeps the warning from reappearing on every physics step the player spends in the trigger;
    /// it is never reset, so the warning shows once per instance.
    /// </summary>
    bool cantFinishIfAllertedGuardsMessageShowed;
    TutorialGunAmmoAutomaticPicker tutorialGunAmmoAutomaticPicker;

    void Start () {
        gameController = GameObject.FindGameObjectWithTag("GameController");
        endLevelController = gameController.GetComponent<EndLevelController>();
        dialogueSystem = gameController.GetComponent<DialogueSystem>();
        shaderManager = GameObject.Find("PlayerSphereCollider").GetComponent<ShaderManager>();
        player = GameObject.FindGameObjectWithTag("Player");
        touchLogic = player.GetComponent<TouchLogic>();
        swipeRotation = player.GetComponent<SwipeRotation>();
        actionTimerManager = player.GetComponent<ActionTimerManager>();
        takeControlOfGuardManager = player.GetComponent<TakeControlOfGuardManager>();
        doneLastPlayerSighting = gameController.GetComponent<DoneLastPlayerSighting>();
        doneLastPlayerSighting = gameController.GetComponent<DoneLastPlayerSighting>();
        // Looked up on this object rather than the player; if absent, the checks below treat it as
        // false.
        tutorialGunAmmoAutomaticPicker = GetComponent<TutorialGunAmmoAutomaticPicker>();
    }
	
    void OnTriggerStay(Collider other) {
        if (other.GetComponent<Collider>().gameObject.tag == "Player" || other.GetComponent<Collider>().gameObject.name == "PlayerHeadForEnemies") {
            // Any count of zero or less means no alerted guards.
            if (doneLastPlayerSighting.numberOfEnemyesAllerted <= 0) {
                // While this flag is set nothing happens and no message is shown, and the check
                // repeats on the next physics step.
                if (!takeControlOfGuardManager.playerCannotBeDiscovered) {
                    if (tutorialGunAmmoAutomaticPicker) {
                        tutorialGunAmmoAutomaticPicker.LevelEnded();
                    }
                    actionTimerManager.DeactivateNumericDeadTimer();
                    endLevelController.playerFinishedLevel = true;
                    dialogueSystem.ShowTemporizedDialogue(dialogueSystem.ow_missionCompleteITA, dialogueSystem.ow_missionCompleteENG, false, null, dialogueSystem.pictureID_Player);
                    player.SendMessage("DisableMovementMotor");
                    touchLogic.ResetTouch();
                    swipeRotation.disableJoystickMovement = true;
                    swipeRotation.disableSwipeRotation = true;
                    gameController.SendMessage("DisableAllGUI");
                    shaderManager.defaultSphereColliderRadius = 0;
                    // Disabling this collider stops further OnTriggerStay calls, so the finishing
                    // sequence runs only once.
                    GetComponent<Collider>().enabled = false;
                }
            }
            else {
                // With the picker attached, alerted guards do not block finishing, and the same
                // sequence as above runs.
                if (tutorialGunAmmoAutomaticPicker) {
                    tutorialGunAmmoAutomaticPicker.LevelEnded();
                    actionTimerManager.DeactivateNumericDeadTimer();
                    endLevelController.playerFinishedLevel = true;
                    dialogueSystem.ShowTemporizedDialogue(dialogueSystem.ow_missionCompleteITA, dialogueSystem.ow_missionCompleteENG, false, null, dialogueSystem.pictureID_Player);
                    player.SendMessage("DisableMovementMotor");
                    touchLogic.ResetTouch();
                    swipeRotation.disableJoystickMovement = true;
                    swipeRotation.disableSwipeRotation = true;
                    gameController.SendMessage("DisableAllGUI");
                    shaderManager.defaultSphereColliderRadius = 0;
                    GetComponent<Collider>().enabled = false;
                }
                else {
                    if (!cantFinishIfAllertedGuardsMessageShowed) {
                        cantFinishIfAllertedGuardsMessageShowed = true;
                        dialogueSystem.ShowTemporizedDialogue(dialogueSystem.cantFinishIfGuardsAlerted_ITA, dialogueSystem.cantFinishIfGuardsAlerted_ENG, false, null, dialogueSystem.pictureID_Player);
                    }
                }
            }
        }
    }
}

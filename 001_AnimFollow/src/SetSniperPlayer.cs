/*
 * Sets the scene up for a sniper level. Awake finds the tagged player, the game controller and the
 * PlayerSphereCollider object, caches their components, and registers this object as the sniper
 * player. Start then switches those components into sniper mode, once every Awake has run.
 */
using UnityEngine;

public class SetSniperPlayer : MonoBehaviour {
    private GameObject player;
    private SwipeRotation swipeRotation;
    private GameObject gameController;
    private DoneLastPlayerSighting doneLastPlayerSighting;
    private GameObject playerSphereCollider;
    private PlayerEnemySight_Optim playerEnemySight_Optim;
    private SphereCollider sphereCollider;
    private ShaderManager shaderManager;

    void Awake() {
        // Sets gravity to ten times the standard 9.81; Physics.gravity is global, so every
        // rigidbody in the scene is affected.
        Physics.gravity = new Vector3(0, -98.1f, 0);
        QualitySettings.shadowDistance = 1000;
        player = GameObject.FindGameObjectWithTag("Player");
        swipeRotation = player.GetComponent<SwipeRotation>();
        gameController = GameObject.FindGameObjectWithTag("GameController");
        doneLastPlayerSighting = gameController.GetComponent<DoneLastPlayerSighting>();
        playerSphereCollider = GameObject.Find("PlayerSphereCollider");
        playerEnemySight_Optim = playerSphereCollider.GetComponent<PlayerEnemySight_Optim>();
        sphereCollider = playerSphereCollider.GetComponent<SphereCollider>();
        shaderManager = playerSphereCollider.GetComponent<ShaderManager>();
        swipeRotation.sniperPlayer = gameObject;
    }

    void Start() {
        swipeRotation.sniperDivider = 2f;
        doneLastPlayerSighting.isSniperLevel = true;
        playerEnemySight_Optim.isSniperLevel = true;
        // The detection sphere and the shader manager's default radius both take
        // sniperAlertedSphereRadius, so the two stay equal.
        sphereCollider.radius = doneLastPlayerSighting.sniperAlertedSphereRadius;
        shaderManager.defaultSphereColliderRadius = doneLastPlayerSighting.sniperAlertedSphereRadius;
        doneLastPlayerSighting.position = player.transform.position;
        // SendMessage calls DisableGUIForSniper on every script on the game controller that
        // defines it, and logs an error if none does.
        gameController.SendMessage("DisableGUIForSniper");
    }
}

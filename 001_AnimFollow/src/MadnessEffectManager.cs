/*
 * Hub for the madness effects. Awake and Start collect the sibling effect components, the player
 * and scene objects. The public Enable methods start each effect, often freezing player controls
 * and cueing spoken audio. ShowScaryFace picks one effect at random. Effects that finish call
 * EnableBackToReality, which either ends a madness house trip or runs the back-to-reality effect.
 * DisableAllEffect undoes the shared changes, and inspector test flags in Update fire an effect
 * once.
 */
using System;
using UnityEngine;

public class MadnessEffectManager : MonoBehaviour {

	private BackToRealityEffect backToRealityEffect;
	private MadnessEffect_HeadGone headGoneEffect;
	private FogController fogEffect;
	private HandsFromGroundEffect handsFromGroundEffect;
	private BloodRainEffect bloodRainEffect;
	private PlayerVisibilityManager playerVisibilityManager;
	private GameObject player;
	private SwipeRotation swipeRotationReference;
	private DistortedImageEffectManager distortedImageEffectManager;
	public GameObject danielRagdollSource;
	/// <summary>
	/// The live ragdoll spawned by HandsFromGroundEffect; DisableAllEffect destroys it.
	/// </summary>
	public GameObject danielRagdoll;
	private SpokenAudioController spokenAudioController;
	private MadnessHouseTripController madnessHouseTripController;

	//Setting for Test
	public bool testHeadGoneEffect;
	public bool testHandsFromGroundEffect;
	public bool testSlowMotion;
	public bool testDistortImage;
	public bool testMakeScreenshotTexture;

	//Madness Section
	private DonePlayerHealth donePlayerHealth;
	private GameObject madnessHouseStartingPoint;
	/// <summary>
	/// Saved by EnablePlayerTransferToMadnessHouse and restored by EnablePlayerReturnToNormalGame.
	/// </summary>
	private Vector3 playerPositionBeforeMadnessHouse;
	private GameObject gameController;
	private Camera playerCamera;
	private float slowMotionSpeed = 0.2f;
	private float distrotTestTimer;
	private float distrotTestWaitTime;
	/// <summary>
	/// True only while the player is inside, and it decides how EnableBackToReality ends an effect.
	/// The next flag stays set after the return, which blocks further transfers.
	/// </summary>
	public bool playerIsInMadnessHouse;
	public bool playerIsEnteredInMadnessHouse;
	public int scaryFacesCount = 3;
	public float scaryFaceMentalHealthDecresement = 5;

	private void Awake () {
		danielRagdollSource = Resources.Load("Ragdoll/Daniel_Rigged_Ragdoll") as GameObject;
		player = GameObject.FindGameObjectWithTag("Player");
		swipeRotationReference = player.GetComponent<SwipeRotation>();
		// The effect components are fetched from this same GameObject, so they must all sit beside
		// this one.
		backToRealityEffect = GetComponent<BackToRealityEffect>();
		headGoneEffect = GetComponent<MadnessEffect_HeadGone>();
		fogEffect = GetComponent<FogController>();
		handsFromGroundEffect = GetComponent<HandsFromGroundEffect>();
		bloodRainEffect = GetComponent<BloodRainEffect>();
		distortedImageEffectManager = GetComponent<DistortedImageEffectManager>();
		madnessHouseTripController = GetComponent<MadnessHouseTripController>();
		playerVisibilityManager = GetComponent<PlayerVisibilityManager>();
		gameController = GameObject.FindGameObjectWithTag("GameController");
		playerCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		distrotTestWaitTime = UnityEngine.Random.Range(15.4f, 20.2f);
		spokenAudioController = gameController.GetComponent<SpokenAudioController>();
	}

	private void Start (){
		donePlayerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<DonePlayerHealth>();
		// Found by object name; EnablePlayerTransferToMadnessHouse needs it to exist.
		madnessHouseStartingPoint = GameObject.Find("MadnessHouseStartingPoint");
	}

	private void Update () {
		// Each test flag is cleared in the same branch, so ticking it in the inspector triggers
		// its effect once.
		if (testHeadGoneEffect){
			headGoneEffect.enableEffect = true;
			spokenAudioController.PlayerMadnessFakeKill(1);
			testHeadGoneEffect = false;
		}
		if (testHandsFromGroundEffect){
			handsFromGroundEffect.ActivateEffect();
			spokenAudioController.PlayerMadnessFakeKill(2);
			testHandsFromGroundEffect = false;
		}
		if (testSlowMotion){
			Time.timeScale = slowMotionSpeed;
		    // Scales the default 0.02 s physics step by the same factor, 0.2 × 0.02 = 0.004 s of
		    // game time per step. That keeps 50 physics steps per real second at the slowed rate.
		    Time.fixedDeltaTime = slowMotionSpeed * 0.02f;
		    testSlowMotion = false;
		}
		if (testDistortImage){
			testDistortImage = false;
			if (!distortedImageEffectManager.effectActive){
				distortedImageEffectManager.CreateScreenShotTexture();
				distortedImageEffectManager.EnableDistortEffect();
			}
		}
		if (testMakeScreenshotTexture){
			testMakeScreenshotTexture = false;
			distortedImageEffectManager.CreateScreenShotTexture();
		}
	}

	public void EnableHeadGoneEffect (){
		// Movement and swipe rotation stay disabled until DisableAllEffect turns them back on.
		swipeRotationReference.disableJoystickMovement = true;
		swipeRotationReference.disableSwipeRotation = true;
		headGoneEffect.enableEffect = true;
		spokenAudioController.PlayerMadnessFakeKill(1);
	}

	public void EnableHandsFromGroundeEffect (){
		swipeRotationReference.disableJoystickMovement = true;
		swipeRotationReference.disableSwipeRotation = true;
		handsFromGroundEffect.ActivateEffect();
		spokenAudioController.PlayerMadnessFakeKill(2);
	}

	public void EnableImageDistortionEffect (){
		// The screenshot is taken first, then distortion is enabled; nothing happens while a
		// distortion is already active.
		if (!distortedImageEffectManager.effectActive){
			distortedImageEffectManager.CreateScreenShotTexture();
			distortedImageEffectManager.EnableDistortEffect();
		}
	}

	/// <summary>
	/// One trip a level: the player comes back to where he stood, inside the enter portal.
	/// </summary>
	public void EnablePlayerTransferToMadnessHouse (){
		if (playerIsEnteredInMadnessHouse)
			return;
		// The position is saved before teleporting so the return can put the player back exactly
		// here.
		playerPositionBeforeMadnessHouse = player.transform.position;
		player.transform.position = madnessHouseStartingPoint.transform.position;
		playerIsInMadnessHouse = true;
		playerIsEnteredInMadnessHouse = true;
		madnessHouseTripController.StartTrip();
	}

	public void EnablePlayerReturnToNormalGame (){
		spokenAudioController.PlayerMadnessFakeKill(0);
		// Clears only the in-house flag, not playerIsEnteredInMadnessHouse, so the one-trip guard
		// stays in force.
		playerIsInMadnessHouse = false;
		player.transform.position = playerPositionBeforeMadnessHouse;
		madnessHouseTripController.EndTrip();
	}

	public void EnablePlayerReturnToNormalGameBecauseKilled (){
		EnablePlayerReturnToNormalGame();
	}

	public void EnableFogEffect (){
		fogEffect.enableEffect = true;
	}

	public void EnableBloodRainEffect () {
		spokenAudioController.PlayerMadnessFakeKill(3);
		bloodRainEffect.StartBloodRain();
	}

	public void ShowScaryFace () {
		// Integer Random.Range excludes the upper bound, so the values 0 to 4 map evenly onto the
		// five cases.
		int random = UnityEngine.Random.Range (0, 5);
		switch (random){
			case 0:
				EnableHeadGoneEffect();
				break;
			case 1:
				EnableHandsFromGroundeEffect();
				break;
			case 2:
				EnableImageDistortionEffect();
				break;
			case 3:
				// Loads a prefab named ScaryFace_ plus an index from 0 to scaryFacesCount − 1;
				// with the default 3 that is 0, 1 or 2.
				GameObject scaryFace = Instantiate (Resources.Load ("MadnessHouseResources/ScaryFaces/ScaryFace_" + UnityEngine.Random.Range(0, scaryFacesCount))as GameObject) as GameObject;
				break;
			case 4:
				EnableBloodRainEffect();
				break;
		}
	}

	/// <summary>
	/// Called when a fake kill ends; inside the madness house the kill ends the trip.
	/// </summary>
	public void EnableBackToReality (){
		if (playerIsInMadnessHouse)
			EnablePlayerReturnToNormalGameBecauseKilled();
		else
			backToRealityEffect.EnableBackToRealityEffect();
	}

	public void EnableBackToRealityForMadnessHouse (){
		backToRealityEffect.EnableBackToRealityEffectForMadnessHouse();
	}

	/// <summary>
	/// Shows the player again, removes the ragdoll, clears the effect flags, notifies the audio
	/// controller, and gives back movement and swipe control.
	/// </summary>
	public void DisableAllEffect (){
		if (!playerVisibilityManager.playerIsVisible){
			playerVisibilityManager.MakePlayerVisible();
		}
		if (danielRagdoll){
			Destroy(danielRagdoll);
		}
		backToRealityEffect.enableEffect = false;
		headGoneEffect.enableEffect = false;
		fogEffect.enableEffect = false;
		handsFromGroundEffect.enableEffect = false;
		spokenAudioController.PlayerMadnessHappened();
		swipeRotationReference.disableJoystickMovement = false;
		swipeRotationReference.disableSwipeRotation = false;
	}
	
	/// <summary>
	/// Converts a quaternion to Euler angles in radians, returned as (bank, heading, attitude).
	/// Using the squared length as unit lets quaternions that are not normalised still work. The
	/// identity (0,0,0,1) gives test 0 and all three angles 0.
	/// </summary>
	private Vector3 QuaternionToEuler(Quaternion quaternion) {
        float sqw = quaternion.w * quaternion.w;
        float sqx = quaternion.x * quaternion.x;
        float sqy = quaternion.y * quaternion.y;
        float sqz = quaternion.z * quaternion.z;
        float unit = sqx + sqy + sqz + sqw; // unit quaternion
        float test = quaternion.x * quaternion.y + quaternion.z * quaternion.w;

        float heading, attitude, bank;

        // Past ±0.499 of unit the attitude is ±90 degrees, where heading and bank cannot be told
        // apart, so bank is fixed at 0 and heading takes the whole turn.
        if (test > 0.499f * unit){// singularity at north pole
            heading = 2f * Mathf.Atan2(quaternion.x, quaternion.w);
            attitude = Mathf.PI / 2f;
            bank = 0f;
            return new Vector3(bank, heading, attitude);
        }

        if (test < -0.499 * unit){ // singularity at south pole
            heading = -2f * Mathf.Atan2(quaternion.x, quaternion.w);
            attitude = -Mathf.PI / 2f;
            bank = 0f;
            return new Vector3(bank, heading, attitude);
        }

        heading = Mathf.Atan2(2f * quaternion.y * quaternion.w - 2f * quaternion.x * quaternion.z, sqx - sqy - sqz + sqw);
        attitude = Mathf.Asin(2f * test / unit);
        bank = Mathf.Atan2(2f * quaternion.x * quaternion.w - 2f * quaternion.y * quaternion.z, -sqx + sqy - sqz + sqw);
        return new Vector3(bank, heading, attitude);
    }
}

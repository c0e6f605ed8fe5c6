/*
 * Drives one enemy from spawning to its repeating fire cycle. EnemyInitialization caches
 * components, reads the path's DestinationPathInfo, sets movement speed and strafe flags, starts
 * spline movement, and binds the path's last spline event to Event_DestinationReached. On arrival,
 * LookAtPlayer turns the enemy each frame while health is above zero. Alongside it,
 * StartAnimationSequence plays an optional action, then ManageEnemyBehaviour chooses a pose and
 * enters the loop PrepareForShoot → ShootingSequenceStarted → StartShootingSequence →
 * ShootingSequenceEnded → PrepareForShoot. enemyState is shared by these coroutines and decides
 * how strafing enemies are turned and placed. EnemyInitialization must run first, because every
 * other method uses the fields it fills.
 */
using UnityEngine;
using System.Collections;
using SWS;

public class ShootingEnemy_AI : MonoBehaviour {

	private Transform _transform;

	protected Animator animator;
	protected Locomotion locomotion;
	
	private bool yetStartedComponent = false;
	
	private ShootingEnemy_Health shootingEnemy_Health;
	private ShootingEnemy_Shooting shootingEnemy_Shooting;
	private ShootingEnemy_Manager shootingEnemy_Manager;
	
	private splineMove _splineMove;
	
	public enum ShootingEnemy_EnemyState {
		Walking,
		Standing,
		Acting,
		Shooting
	}

	/// <summary>
	/// Hits taken since the last hit reaction; GoToHitted compares it with hitCountToReact.
	/// </summary>
	private int hitCount = 0;
	/// <summary>
	/// Number of hits to absorb before reacting, redrawn from the manager's range after each
	/// reaction.
	/// </summary>
	private int hitCountToReact = 0;

	/// <summary>
	/// Direction codes passed to ManageAnimationForShoot: getOutOfCover leaves cover to shoot,
	/// getInCover returns to it.
	/// </summary>
	private int getOutOfCover = 1;
	private int getInCover = 0;

	private Transform playerTransform;
	private Transform playerHeadTransform;

	public ShootingEnemy_EnemyState enemyState;

	public float walkSpeed;
	
	private DestinationPathInfo destinationPathInfo;

	private ShootingEnemy_WeaponKind equippedWeaponKind;

	/// <summary>
	/// Spot recorded in ManageEnemyBehaviour; while a strafing enemy is Standing, LookAtPlayer puts
	/// it back here each frame, undoing any drift from root-motion animations.
	/// </summary>
	private Vector3 strafingEnemyReturnPosition;

	/// <summary>
	/// Animator parameter names; each must match a parameter of the same type in the enemy's
	/// Animator controller.
	/// </summary>
	private string anim_AdditionalAnimation = "AdditionalAnimation";
	private string anim_GoToShootKind = "GoToShootKind";
	private string anim_StandingKind = "StandingKind";

	private string anim_OutOfCoverKind = "OutOfCoverKind";
	private string anim_OutOfCoverIdle = "OutOfCoverIdle";

	private string anim_StrafeGun = "StrafeGun";
	private string anim_StrafeShotgun = "StrafeShotgun";

	/// <summary>
	/// Prefix only; GoToHitted appends 0 to 3 to form the bool name.
	/// </summary>
	private string anim_Hitted = "Hitted_";

	private string anim_Speed = "Speed";

	/// <summary>
	/// Each of these values goes both to the spline mover and to the Animator's Speed float, so
	/// animation and movement use the same number.
	/// </summary>
	private float speedNormalWalk = 3f;
	private float speedNormalRun = 5f;
	private float speedStrafeWalk = 2.5f;
	private float speedStrafeRun = 4f;

	/// <summary>
	/// The order matters: SetEnemyBehaviour needs _splineMove, shootingEnemy_Shooting and animator,
	/// so they are cached first, and SetEnemyEvent runs after SetPath.
	/// </summary>
	public void EnemyInitialization(PathManager _destinationPath) {
		yetStartedComponent = true;

		_transform = transform;
		animator = GetComponent<Animator>();
		locomotion = new Locomotion(animator);

		shootingEnemy_Health  = GetComponent<ShootingEnemy_Health>();
		shootingEnemy_Shooting  = GetComponent<ShootingEnemy_Shooting>();
		shootingEnemy_Manager = GameObject.FindGameObjectWithTag("GameController").GetComponent<ShootingEnemy_Manager>();

		playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		// GameObject.Find returns null when no object has this name, so reading .transform would
		// throw here.
		playerHeadTransform = GameObject.Find("PlayerHeadForEnemies").transform;
		// The int overload of Random.Range excludes the maximum, so with min 2 and max 5 the
		// threshold is 2, 3 or 4.
		hitCountToReact = UnityEngine.Random.Range(shootingEnemy_Manager.minHitTimesToReact, shootingEnemy_Manager.maxHitTimesToReact);
		
		_splineMove = GetComponent<splineMove>();

		DestinationPathInfo statementDestinationPathInfo = _destinationPath.GetComponent<ShootingEnemy_DestinationPath>().destinationPathInfo;

		SetEnemyBehaviour(statementDestinationPathInfo);

		_splineMove.SetPath(_destinationPath);
		_splineMove.StartMove();

		SetEnemyEvent();

		enemyState = ShootingEnemy_EnemyState.Walking;
	}

	/// <summary>
	/// Turns the path's movement kind into a speed and, for strafing kinds, an animator strafe flag
	/// chosen by the equipped weapon.
	/// </summary>
	public void SetEnemyBehaviour(DestinationPathInfo _destinationPathInfo) {
		destinationPathInfo = _destinationPathInfo;
		equippedWeaponKind = shootingEnemy_Shooting.GetEquippedWeaponKind();

		// Movement kinds not listed below keep this speed of 1.
		float _speed = 1f;

		switch(_destinationPathInfo.movementKind) {
			case DestinationPath_MovementKind.Normal_Run:
				_speed = speedNormalRun;
				break;
			case DestinationPath_MovementKind.Normal_Walk:
				_speed = speedNormalWalk;
				break;

			case DestinationPath_MovementKind.Strafing_Run:
				// Gun and Uzi share the StrafeGun flag; Shotgun and GranadeThrower share
				// StrafeShotgun. StartAnimationSequence clears both flags on arrival.
				switch(equippedWeaponKind) {
					case ShootingEnemy_WeaponKind.Gun:
						Anim_SetBoolOn(animator, anim_StrafeGun);
						break;
					case ShootingEnemy_WeaponKind.Shotgun:
						Anim_SetBoolOn(animator, anim_StrafeShotgun);
						break;
					case ShootingEnemy_WeaponKind.Uzi:
						Anim_SetBoolOn(animator, anim_StrafeGun);
						break;
					case ShootingEnemy_WeaponKind.GranadeThrower:
						Anim_SetBoolOn(animator, anim_StrafeShotgun);
						break;
				}

				_speed = speedStrafeRun;
				break;

			case DestinationPath_MovementKind.Strafing_Walk:
				switch(equippedWeaponKind) {
					case ShootingEnemy_WeaponKind.Gun:
						Anim_SetBoolOn(animator, anim_StrafeGun);
						break;
					case ShootingEnemy_WeaponKind.Shotgun:
						Anim_SetBoolOn(animator, anim_StrafeShotgun);
						break;
					case ShootingEnemy_WeaponKind.Uzi:
						Anim_SetBoolOn(animator, anim_StrafeGun);
						break;
					case ShootingEnemy_WeaponKind.GranadeThrower:
						Anim_SetBoolOn(animator, anim_StrafeShotgun);
						break;
				}

				_speed = speedStrafeWalk;
				break;
		}

		_splineMove.ChangeSpeed(_speed);
		
		// Root motion stays off during the path so the spline alone moves the transform;
		// StartAnimationSequence turns it back on at the destination.
		animator.applyRootMotion = false;
		Anim_SetFloat(animator, anim_Speed, _speed);
	}

	public void SetEnemyEvent() { // This is for the destination.
		// The last event in the mover's list is treated as the arrival event, so an empty list
		// would fail this index. RemoveAllListeners clears only listeners added from code, so
		// calling this again does not register the handler twice.
		UnityEngine.Events.UnityEvent destinationEvent = _splineMove.events[_splineMove.events.Count - 1];
		destinationEvent.RemoveAllListeners(); 
		destinationEvent.AddListener(() => Event_DestinationReached());
	}

	public void Event_DestinationReached() {
		Anim_SetFloat(animator, anim_Speed, 0);

		StartCoroutine(LookAtPlayer());
		StartCoroutine(StartAnimationSequence());
	}

	/// <summary>
	/// Runs every frame until health drops to zero. No other code in this class stops it.
	/// </summary>
	IEnumerator LookAtPlayer() {

		while(shootingEnemy_Health.health > 0) {
			switch(destinationPathInfo.attackKind) {
				case DestinationPath_AttackKind.Standing:
				case DestinationPath_AttackKind.Crouched:
				case DestinationPath_AttackKind.UpAndDown:
					_transform.LookAt(playerTransform);
					break;
				case DestinationPath_AttackKind.StrafeToLeft:
				case DestinationPath_AttackKind.StrafeToRight:
					switch(enemyState) {
						case ShootingEnemy_EnemyState.Walking:
						case ShootingEnemy_EnemyState.Acting:
						case ShootingEnemy_EnemyState.Shooting:
							_transform.LookAt(playerTransform);
							break;
						case ShootingEnemy_EnemyState.Standing:
							_transform.position = strafingEnemyReturnPosition;
							// 2*position - player is the player's position mirrored through the
							// enemy, so the enemy faces straight away from the player: enemy at
							// (0,0,0) and player at (3,0,4) gives look target (-3,0,-4).
							_transform.LookAt(2*_transform.position - playerTransform.position);
							break;
					}
					break;
			}

			yield return null;
		}
	}

	/// <summary>
	/// Sets the arrival action as an int: None=0, MeleeHit=1, MoveThings=2, Kick=3, Climb=4,
	/// Vault=5. The value is held for 0.25 s and then reset to 0. After 0.5 s the strafe flags are
	/// cleared and the combat pose is chosen.
	/// </summary>
	IEnumerator StartAnimationSequence() {
		enemyState = ShootingEnemy_EnemyState.Acting;

		// Root motion is on from here, so the arrival animations can move the enemy.
		animator.applyRootMotion = true;

		int selectedAnim = 0;
		switch(destinationPathInfo.actionKind) {
			case DestinationPath_ActionKind.None:
				selectedAnim = 0;
				break;
			case DestinationPath_ActionKind.MeleeHit:
				selectedAnim = 1;
				break;
			case DestinationPath_ActionKind.MoveThings:
				selectedAnim = 2;
				break;
			case DestinationPath_ActionKind.Kick:
				selectedAnim = 3;
				break;
			case DestinationPath_ActionKind.Climb:
				selectedAnim = 4;
				break;
			case DestinationPath_ActionKind.Vault:
				selectedAnim = 5;
				break;
		}

		Anim_SetIntOnAndOff(animator, anim_AdditionalAnimation, selectedAnim, 0.25f);

		yield return new WaitForSeconds(0.5f);

		Anim_SetBoolOff(animator, anim_StrafeGun);
		Anim_SetBoolOff(animator, anim_StrafeShotgun);

		ManageEnemyBehaviour();
	}

	/// <summary>
	/// Sets StandingKind from attack and weapon: Standing gives 1 or 2, Crouched and UpAndDown give
	/// 3 or 4 (Gun and Uzi give the odd value, Shotgun and GranadeThrower the even one),
	/// StrafeToLeft gives 5 and StrafeToRight gives 6.
	/// </summary>
	void ManageEnemyBehaviour() {
		enemyState = ShootingEnemy_EnemyState.Standing;

		strafingEnemyReturnPosition = _transform.position;

		if(shootingEnemy_Health.health > 0) {
			switch(destinationPathInfo.attackKind) {
				case DestinationPath_AttackKind.Standing:
					switch(equippedWeaponKind) {
					case ShootingEnemy_WeaponKind.Gun:
						Anim_SetInt(animator, anim_StandingKind, 1);
						break;
					case ShootingEnemy_WeaponKind.Shotgun:
						Anim_SetInt(animator, anim_StandingKind, 2);
						break;
					case ShootingEnemy_WeaponKind.Uzi:
						Anim_SetInt(animator, anim_StandingKind, 1);
						break;
					case ShootingEnemy_WeaponKind.GranadeThrower:
						Anim_SetInt(animator, anim_StandingKind, 2);
						break;
					}
					break;
				case DestinationPath_AttackKind.Crouched:
					switch(equippedWeaponKind) {
					case ShootingEnemy_WeaponKind.Gun:
						Anim_SetInt(animator, anim_StandingKind, 3);
						break;
					case ShootingEnemy_WeaponKind.Shotgun:
						Anim_SetInt(animator, anim_StandingKind, 4);
						break;
					case ShootingEnemy_WeaponKind.Uzi:
						Anim_SetInt(animator, anim_StandingKind, 3);
						break;
					case ShootingEnemy_WeaponKind.GranadeThrower:
						Anim_SetInt(animator, anim_StandingKind, 4);
						break;
					}
					break;
				case DestinationPath_AttackKind.UpAndDown:
					switch(equippedWeaponKind) {
					case ShootingEnemy_WeaponKind.Gun:
						Anim_SetInt(animator, anim_StandingKind, 3);
						break;
					case ShootingEnemy_WeaponKind.Shotgun:
						Anim_SetInt(animator, anim_StandingKind, 4);
						break;
					case ShootingEnemy_WeaponKind.Uzi:
						Anim_SetInt(animator, anim_StandingKind, 3);
						break;
					case ShootingEnemy_WeaponKind.GranadeThrower:
						Anim_SetInt(animator, anim_StandingKind, 4);
						break;
					}
					break;
				case DestinationPath_AttackKind.StrafeToLeft:
					Anim_SetInt(animator, anim_StandingKind, 5);
					break;
				case DestinationPath_AttackKind.StrafeToRight:
					Anim_SetInt(animator, anim_StandingKind, 6);
					break;
			}
		}

		// Starts even when health is zero; ShootingSequenceStarted then checks health and does
		// nothing.
		StartCoroutine(PrepareForShoot());
	}

	IEnumerator PrepareForShoot() {
		// Waits one frame, so the StandingKind just set reaches the Animator before the timed wait
		// begins.
		yield return null;

		switch(destinationPathInfo.attackKind) {
			case DestinationPath_AttackKind.Standing:
				// Standing and Crouched wait a random time from the out-of-cover range; the
				// cover-based kinds below use the in-cover range. The float Random.Range includes
				// both ends.
				yield return new WaitForSeconds(UnityEngine.Random.Range(shootingEnemy_Manager.stayOutOfCoverFireTimeRange.x, shootingEnemy_Manager.stayOutOfCoverFireTimeRange.y));
				break;
			case DestinationPath_AttackKind.Crouched:
				yield return new WaitForSeconds(UnityEngine.Random.Range(shootingEnemy_Manager.stayOutOfCoverFireTimeRange.x, shootingEnemy_Manager.stayOutOfCoverFireTimeRange.y));
				break;
			case DestinationPath_AttackKind.UpAndDown:
				yield return new WaitForSeconds(UnityEngine.Random.Range(shootingEnemy_Manager.stayInCoverWaitTimeRange.x, shootingEnemy_Manager.stayInCoverWaitTimeRange.y));
				break;
			case DestinationPath_AttackKind.StrafeToLeft:
				yield return new WaitForSeconds(UnityEngine.Random.Range(shootingEnemy_Manager.stayInCoverWaitTimeRange.x, shootingEnemy_Manager.stayInCoverWaitTimeRange.y));
				break;
			case DestinationPath_AttackKind.StrafeToRight:
				yield return new WaitForSeconds(UnityEngine.Random.Range(shootingEnemy_Manager.stayInCoverWaitTimeRange.x, shootingEnemy_Manager.stayInCoverWaitTimeRange.y));
				break;
		}

		ShootingSequenceStarted();
	}

	/// <summary>
	/// Standing and Crouched fire at once. UpAndDown and both strafe kinds first leave cover
	/// through ManageAnimationForShoot.
	/// </summary>
	void ShootingSequenceStarted() {
		if(shootingEnemy_Health.health > 0) {
			enemyState = ShootingEnemy_EnemyState.Shooting;
			switch(destinationPathInfo.attackKind) {
			    case DestinationPath_AttackKind.Standing:
				    shootingEnemy_Shooting.StartShootingSequence();
				    break;
			    case DestinationPath_AttackKind.Crouched:
				    shootingEnemy_Shooting.StartShootingSequence();
				    break;
			    case DestinationPath_AttackKind.UpAndDown:
				    StartCoroutine(ManageAnimationForShoot(getOutOfCover));
				    break;
			    case DestinationPath_AttackKind.StrafeToLeft:
				    StartCoroutine(ManageAnimationForShoot(getOutOfCover));
				    break;
			    case DestinationPath_AttackKind.StrafeToRight:
				    StartCoroutine(ManageAnimationForShoot(getOutOfCover));
				    break;
			}
		}
	}
	
	/// <summary>
	/// Public entry that restarts the cycle once a shooting sequence is over, if the enemy is still
	/// alive. Strafe kinds do not set Standing here; IdleStrafeStateManagement does it one second
	/// later, so until then LookAtPlayer keeps them facing the player.
	/// </summary>
	public void ShootingSequenceEnded() {
		if(shootingEnemy_Health.health > 0) {
			switch(destinationPathInfo.attackKind) {
				case DestinationPath_AttackKind.Standing:
					enemyState = ShootingEnemy_EnemyState.Standing;
					StartCoroutine(PrepareForShoot());
					break;
				case DestinationPath_AttackKind.Crouched:
					enemyState = ShootingEnemy_EnemyState.Standing;
					StartCoroutine(PrepareForShoot());
					break;
				case DestinationPath_AttackKind.UpAndDown:
					enemyState = ShootingEnemy_EnemyState.Standing;
					StartCoroutine(ManageAnimationForShoot(getInCover));
					break;
				case DestinationPath_AttackKind.StrafeToLeft:
					StartCoroutine(ManageAnimationForShoot(getInCover));
					break;
				case DestinationPath_AttackKind.StrafeToRight:
					StartCoroutine(ManageAnimationForShoot(getInCover));
					break;
			}
		}
	}

	IEnumerator ManageAnimationForShoot(int _direction) {
		if(_direction == getOutOfCover) {
			switch(destinationPathInfo.attackKind) {
				case DestinationPath_AttackKind.UpAndDown:
					// Subtracting 2 turns the crouched pose into the matching standing pose (3→1,
					// 4→2). The getInCover branch adds 2 back.
					Anim_SetInt(animator, anim_StandingKind, animator.GetInteger(anim_StandingKind) - 2);
					// Waits a random time between the manager's reaction minimum and the
					// out-of-cover maximum before firing.
					yield return new WaitForSeconds(UnityEngine.Random.Range(shootingEnemy_Manager.reactionTimeAfterOutOfCOver.x, shootingEnemy_Manager.stayOutOfCoverFireTimeRange.y));
					shootingEnemy_Shooting.StartShootingSequence();
					break;
				case DestinationPath_AttackKind.StrafeToLeft:
					// OutOfCoverKind for StrafeToLeft is 1 for Gun and Uzi and 3 for Shotgun and
					// GranadeThrower; StrafeToRight below uses 2 and 4.
					switch(equippedWeaponKind) {
						case ShootingEnemy_WeaponKind.Gun:
							Anim_SetBoolOn(animator, anim_OutOfCoverIdle);
							Anim_SetInt(animator, anim_OutOfCoverKind, 1);
							break;
						case ShootingEnemy_WeaponKind.Shotgun:
							Anim_SetBoolOn(animator, anim_OutOfCoverIdle);
							Anim_SetInt(animator, anim_OutOfCoverKind, 3);
							break;
						case ShootingEnemy_WeaponKind.Uzi:
							Anim_SetBoolOn(animator, anim_OutOfCoverIdle);
							Anim_SetInt(animator, anim_OutOfCoverKind, 1);
							break;
						case ShootingEnemy_WeaponKind.GranadeThrower:
							Anim_SetBoolOn(animator, anim_OutOfCoverIdle);
							Anim_SetInt(animator, anim_OutOfCoverKind, 3);
							break;
					}

					yield return new WaitForSeconds(UnityEngine.Random.Range(shootingEnemy_Manager.reactionTimeAfterOutOfCOver.x, shootingEnemy_Manager.stayOutOfCoverFireTimeRange.y));
					shootingEnemy_Shooting.StartShootingSequence();
					break;
				case DestinationPath_AttackKind.StrafeToRight:
					switch(equippedWeaponKind) {
						case ShootingEnemy_WeaponKind.Gun:
							Anim_SetBoolOn(animator, anim_OutOfCoverIdle);
							Anim_SetInt(animator, anim_OutOfCoverKind, 2);
							break;
						case ShootingEnemy_WeaponKind.Shotgun:
							Anim_SetBoolOn(animator, anim_OutOfCoverIdle);
							Anim_SetInt(animator, anim_OutOfCoverKind, 4);
							break;
						case ShootingEnemy_WeaponKind.Uzi:
							Anim_SetBoolOn(animator, anim_OutOfCoverIdle);
							Anim_SetInt(animator, anim_OutOfCoverKind, 2);
							break;
						case ShootingEnemy_WeaponKind.GranadeThrower:
							Anim_SetBoolOn(animator, anim_OutOfCoverIdle);
							Anim_SetInt(animator, anim_OutOfCoverKind, 4);
							break;
					}

					yield return new WaitForSeconds(UnityEngine.Random.Range(shootingEnemy_Manager.reactionTimeAfterOutOfCOver.x, shootingEnemy_Manager.stayOutOfCoverFireTimeRange.y));
					shootingEnemy_Shooting.StartShootingSequence();
					break;
			}
		} else if(_direction == getInCover) {
			switch(destinationPathInfo.attackKind) {
				case DestinationPath_AttackKind.UpAndDown:
					Anim_SetInt(animator, anim_StandingKind, animator.GetInteger(anim_StandingKind) + 2);
					// Returning to cover starts the next PrepareForShoot, which closes the loop.
					StartCoroutine(PrepareForShoot());
					break;
				case DestinationPath_AttackKind.StrafeToLeft:
					Anim_SetBoolOff(animator, anim_OutOfCoverIdle);
					Anim_SetInt(animator, anim_OutOfCoverKind, 0);

					// The out-of-cover flags are already cleared, but enemyState becomes Standing
					// only after this delay; from then on LookAtPlayer pulls the enemy back to
					// strafingEnemyReturnPosition.
					StartCoroutine(IdleStrafeStateManagement());

					StartCoroutine(PrepareForShoot());
					break;
				case DestinationPath_AttackKind.StrafeToRight:
					Anim_SetBoolOff(animator, anim_OutOfCoverIdle);
					Anim_SetInt(animator, anim_OutOfCoverKind, 0);

					StartCoroutine(IdleStrafeStateManagement());

					StartCoroutine(PrepareForShoot());
					break;
			}
		}
	}

	IEnumerator IdleStrafeStateManagement() {
		yield return new WaitForSeconds(1.0f);
		enemyState = ShootingEnemy_EnemyState.Standing;
	}

	/// <summary>
	/// Plays a hit reaction only on the hit after the threshold is reached. With hitCountToReact 2,
	/// hits 1 and 2 are ignored and hit 3 plays one of Hitted_0 to Hitted_3 for 0.25 s. The counter
	/// then resets and a new threshold is drawn.
	/// </summary>
	public void GoToHitted() {
		hitCount ++;		
		
		if(hitCount > hitCountToReact) {
			hitCount = 0;
			hitCountToReact = UnityEngine.Random.Range(shootingEnemy_Manager.minHitTimesToReact, shootingEnemy_Manager.maxHitTimesToReact);
			
			int randomHit = UnityEngine.Random.Range(0, 4);

			Anim_SetBoolOnAndOff(animator, anim_Hitted + randomHit, 0.25f);
		}
	}

	/// <summary>
	/// Sets GoToShootKind to the given value for 0.1 s, then resets it to 0.
	/// </summary>
	public void PlayShootAnimation(int _shootKind) {
		Anim_SetIntOnAndOff(animator, anim_GoToShootKind, _shootKind, 0.1f);
	}

	// *** STANDARD FUNCTION *****
	
	/// <summary>
	/// Sets an animator variable (float).
	/// </summary>
	/// <param name='_animator'>
	/// _animator is the animator to be set.
	/// </param>
	/// <param name='_parameterName'>
	/// _parameterName is a string that defines the parameter unique name.
	/// </param>
	/// <param name='_parameterValue'>
	/// _parameterValue is a float that defines the parameter value.
	/// </param>
	public void Anim_SetFloat(Animator _animator, string _parameterName, float _parameterValue) {
		_animator.SetFloat(_parameterName, _parameterValue);
	}

	/// <summary>
	/// Sets an animator variable (int).
	/// </summary>
	/// <param name='_animator'>
	/// _animator is the animator to be set.
	/// </param>
	/// <param name='_parameterName'>
	/// _parameterName is a string that defines the parameter unique name.
	/// </param>
	/// <param name='_parameterValue'>
	/// _parameterValue is an int that defines the value to be set.
	/// </param>
	public void Anim_SetInt(Animator _animator, string _parameterName, int _parameterValue) {
		_animator.SetInteger(_parameterName, _parameterValue);
	}
	
	/// <summary>
	/// Sets an animator variable (int) and resets it to 0 after a determinated time.
	/// </summary>
	/// <param name='_animator'>
	/// _animator is the animator to be set.
	/// </param>
	/// <param name='_parameterName'>
	/// _parameterName is a string that defines the parameter unique name on which set an on and off timed.
	/// </param>
	/// <param name='_value'>
	/// _value is an int that defines the value to be set.
	/// </param>
	/// <param name='_waitTime'>
	/// _waitTime is a float that defines the time to wait for default value setting.
	/// </param>
	public void Anim_SetIntOnAndOff(Animator _animator, string _parameterName, int _value, float _waitTime) {
		StartCoroutine( Cor_Anim_SetIntOnAndOff(_animator, _parameterName, _value, _waitTime));
	}
	
	/// <summary>
	/// If two pulses on the same parameter overlap, the first coroutine's reset to 0 also ends the
	/// second pulse early. The bool version below behaves the same way.
	/// </summary>
	IEnumerator Cor_Anim_SetIntOnAndOff(Animator _animator, string _parameterName, int _value, float _waitTime) {
		_animator.SetInteger(_parameterName, _value);
		yield return new WaitForSeconds(_waitTime);
		_animator.SetInteger(_parameterName, 0);
	}
	
	/// <summary>
	/// Sets up an animator variable (bool).
	/// </summary>
	/// <param name='_animator'>
	/// _animator is the animator to be set.
	/// </param>
	/// <param name='_boolParameterName'>
	/// _boolParameterName is a string that defines the parameter unique name.
	/// </param>
	public void Anim_SetBoolOn(Animator _animator, string _boolParameterName) {
		_animator.SetBool(_boolParameterName, true);
	}
	
	/// <summary>
	/// Sets down an animator variable (bool).
	/// </summary>
	/// <param name='_animator'>
	/// _animator is the animator to be set.
	/// </param>
	/// <param name='_boolParameterName'>
	/// _boolParameterName is a string that defines the parameter unique name.
	/// </param>
	public void Anim_SetBoolOff(Animator _animator, string _boolParameterName) {
		_animator.SetBool(_boolParameterName, false);
	}
	
	/// <summary>
	/// Sets up an animator variable (bool) and sets it down after a determinated time.
	/// </summary>
	/// <param name='_animator'>
	/// _animator is the animator to be set.
	/// </param>
	/// <param name='_boolParameterName'>
	/// _boolParameterName is a string that defines the parameter unique name on which set an on and off timed.
	/// </param>
	/// <param name='_waitTime'>
	/// _waitTime is a float that defines the time to wait for default value setting.
	/// </param>
	public void Anim_SetBoolOnAndOff(Animator _animator, string _boolParameterName, float _waitTime) {
		StartCoroutine(Cor_Anim_SetBoolOnAndOff(_animator, _boolParameterName, _waitTime));
	}
	
	IEnumerator Cor_Anim_SetBoolOnAndOff(Animator _animator, string _boolParameterName, float _waitTime) {
		_animator.SetBool(_boolParameterName, true);
		yield return new WaitForSeconds(_waitTime);
		_animator.SetBool(_boolParameterName, false);
	}

}

/*
 * Runs a hitscan pistol: ammo counts, firing, reloads, aim-helper and crosshair feedback, and hit
 * messages. Each frame Update copies the inventory's clip stack into clips and totalBullets, then
 * either auto-fires at tagged targets under the crosshair or only updates the aim helper and
 * crosshair. Fire and FireNow pass through FireOneShot, which raycasts from the crosshair, sends
 * damage messages and lowers the counts. Each count change is written into the equipment save
 * state and shown through UpdateAmmoText. gameController is assigned only in
 * SetPlayerSphereCollider, so that call must come before any shot or empty-gun message.
 */
using System;

using UnityEngine;

using System.Collections;

using System.Collections.Generic;



[System.Serializable]

public class GunM9 : MonoBehaviour

{

		/// <summary>
		/// Raycast length in world units. SetWeaponRangeForShootingEnemies can replace it while
		/// shooting-enemies mode is active.
		/// </summary>
		public float  range = 100;

		private int  shootingEnemy_MaxedWeaponRange = 100;

		/// <summary>
		/// -1 means no range is saved; otherwise it holds the range in use before shooting-enemies
		/// mode raised it.
		/// </summary>
		private int  shootingEnemy_PrevoiusWeaponRange = -1;

		public float  fireRate = 0.5f;

		public float  force = 10;

		public float  damage = 10;

		public float  additionalHeadDamage = 20;

		public int  bulletsPerClip = 15;

		public int  clips = 10;

		/// <summary>
		/// Rounds loaded in the current clip.
		/// </summary>
		public int  bulletsLeft;

		/// <summary>
		/// Shots fired since a clip was last taken off the inventory stack.
		/// </summary>
		public int  usedBullets;

		/// <summary>
		/// All remaining rounds, the loaded ones included.
		/// </summary>
		public int  totalBullets;

		public float  reloadTime = 2.5f;

		private ParticleEmitter hitParticles;

		public Renderer muzzleFlash;



		public GameObject playerCamera;

		private Transform playerCameraTransform;

		private Camera playerCameraCamera;



		private GameObject gameController;



		/// <summary>
		/// Game time at which the next shot may fire; Fire and FireNow advance it by fireRate per
		/// shot.
		/// </summary>
		private float nextFireTime = 0;



		private int m_LastFrameShot = -1;



		public Animator anim;



		private bool reloading = false;



		public bool aimMode = false;



		public GameObject GO_Weapons;



		public bool autoFireEnabled = false;



		public SwipeRotation swipeRotationForJavascript;

		public GameObject swipeRotation;



		public InventoryDisplay inventoryDisplay;



		public EquipmentInventoryContentSaveState inventoryContentForSave;



		public GameObject playerSphereCollider;



		public CrosshairGUI crosshairGUI;



		public LayerMask layerMaskInspector;



		public LayerMask onlyEnemylayerMask;



		private bool firstTimeOfWeapon = true;



		/// <summary>
		/// Mirrors the last value sent to SetAimHelper, so the message is sent only when the state
		/// changes.
		/// </summary>
		private bool aimHelperActive = false;



		private string  ammoText;



		private GameObject ammoCounter;



		public Texture2D ammoTexture;



		public GameObject shootEffect_GO;



		/// <summary>
		/// Request raised when an empty gun tries to fire; LateUpdate plays the sound.
		/// </summary>
		private bool playNoBulletSound = false;



		/// <summary>
		/// Keeps LateUpdate from repeating the sound until Update clears both flags.
		/// </summary>
		private bool noBulletSoundPlayed = false;



		/// <summary>
		/// Time spent with a target under the crosshair in auto-fire mode. With the default 0.4 s
		/// wait at 60 fps, about 25 frames pass before a shot.
		/// </summary>
		private float fireRetardTimer = 0;



		public float fireRetardWaitTime = 0.4f;



		public float[] damagesForLevel;

		public float[] fireRateForLevel;

		public float[] fireRetardForLevel;

		public float[] rangesForLevel;



		/// <summary>
		/// impactEndTime, impactTarget and impact describe a push that LateUpdate applies for a
		/// short time after a hit.
		/// </summary>
		private float impactEndTime;

		private Rigidbody impactTarget;

		private Vector3 impact = Vector3.zero;

		private float impactForce = 1f;

		private float upImpactForce = 1f;



		private LevelLogicManager_JS levelLogicManager_JS;

		

		/// <summary>
		/// Radius of the sphere cast that decides whether the aim helper turns on outside
		/// auto-fire.
		/// </summary>
		public float sphereCastRadius = 1;



		/// <summary>
		/// Tracks whether the crosshair shows its aiming texture, so the texture is swapped only
		/// when this changes.
		/// </summary>
		private bool crossHairIsAiming = false;



		public void Awake()

		{

					inventoryContentForSave = GameObject.FindGameObjectWithTag("EquipInventoryContentForSave").GetComponent("EquipmentInventoryContentSaveState") as EquipmentInventoryContentSaveState;

					swipeRotation = GameObject.FindGameObjectWithTag("Player");

					ammoCounter = GameObject.Find("SelectWeaponButtonManager");



		   		  	// Emission is turned off so that particles appear only through explicit Emit
		   		  	// calls on hits.
		   		  	hitParticles = GetComponentInChildren(typeof(ParticleEmitter)) as ParticleEmitter;

				

				  	if (hitParticles)

				  		hitParticles.emit = false;



					// Starting total before the inventory sync, e.g. 10 clips of 15 give 150.
					totalBullets = clips*bulletsPerClip;



					playerCamera=GameObject.FindGameObjectWithTag("MainCamera");

					playerCameraTransform=playerCamera.transform;

					playerCameraCamera=playerCamera.GetComponent(typeof(Camera)) as Camera;



					UpdateAmmoText();

		}



		public void SetPlayerSphereCollider(GameObject PlayerSphereCollider)

		
        {

					playerSphereCollider = PlayerSphereCollider;



					// Makes the next Update start the start-of-level reload again.
					firstTimeOfWeapon = true;



					gameController=GameObject.FindGameObjectWithTag("GameController");

		}



		public void SetAutoFire(bool _isEnabled)

		
        {
					autoFireEnabled = _isEnabled;

		}





		public void Update()

		{

			    if(firstTimeOfWeapon)

			    {

			    	
        // Fills the clip after reloadTime without the reload sound or animation.
        StartCoroutine(ReloadForStartLevel());

						firstTimeOfWeapon = false;

				}



				if(inventoryDisplay.UpdatedList.Length > 0)

				{

						for (int t = 0; t < inventoryDisplay.UpdatedList.Length; ++t)

						{

							// The weapon's ammo item holds the clip count; only a stack that
							// differs from clips is synced, and the loop stops after the first
							// such item.
							if(((inventoryDisplay.UpdatedList[t].GetComponent(typeof(Item))) as Item).ID_Weapon == AmmoItemID() && clips != ((inventoryDisplay.UpdatedList[t].GetComponent(typeof(Item))) as Item).stack)

							{

										// When the stack grows, only the added clips add rounds:
										// going from 3 to 5 clips of 15 adds 30. A smaller stack
										// changes clips but leaves totalBullets unchanged.
										var oldNumberOfClips = clips;

										clips = ((inventoryDisplay.UpdatedList[t].GetComponent(typeof(Item))) as Item).stack;

										

										if(clips > oldNumberOfClips)

											totalBullets += (clips-oldNumberOfClips)*bulletsPerClip;



										UpdateAmmoText();



										SavedActualClips() = clips;

										SavedBulletsLeft() = bulletsLeft;

										SavedTotalBullets() = totalBullets;

										SavedUsedBullets() = usedBullets;



									break;

							}

						}

				}

				else

				{

						// With an empty inventory list, the reserve is zeroed every frame.
						clips = 0 ; // no clips with this weapon

						totalBullets = clips*bulletsPerClip;

				}



				// Auto-fire: a ray through the crosshair fires once a tagged target has been held
				// for fireRetardWaitTime.
				if(autoFireEnabled)

			  {

					  if(aimMode)

					  {

							RaycastHit hit;

						

							Ray ray = playerCameraCamera.ScreenPointToRay(crosshairGUI.GetCrossHairLocation());



						  	if (Physics.Raycast(ray, out hit, range, layerMaskInspector))

						  	{

							   		if(hit.collider.tag == "Enemy_Gun_Collider" || hit.collider.tag == "Enemy_Gun_Collider_Head" || hit.collider.tag == "MadnessPatient" || hit.collider.tag == "MadnessPatientHead" || hit.collider.tag == "WorldInteraction")

							   		{

												if(totalBullets > 0)

												{

														// Once the ammo runs out, the timer stops growing
														// and the no-ammo request is raised each frame
														// instead.
														fireRetardTimer += Time.deltaTime;



														if(fireRetardTimer > fireRetardWaitTime)

														{

																// enemy to fire at

																Fire();

																fireRetardTimer = 0;

														}

												}

												else

												{

														// animate no bullets

														playNoBulletSound = true;

												}



											   	if(aimHelperActive == false)

											   	{

													   	SetAimHelper(true);

													   	aimHelperActive = true;



															// Index 2 is the texture shown while on target;
															// index 0 is shown otherwise.
															crosshairGUI.crosshair.texture = crosshairGUI.crosshair.switchableTextures[2];

											   	}

							   		}

							   		else

							   		{

											 		// no bullets animation won't happen

											   		playNoBulletSound = false;

											   		// Clearing both flags lets the no-ammo sound play
											   		// again the next time an empty gun aims at a target.
											   		noBulletSoundPlayed = false;



												   	if(aimHelperActive == true)

												   	{

														   	SetAimHelper(false);

														   	aimHelperActive = false;



									   						crosshairGUI.crosshair.texture = crosshairGUI.crosshair.switchableTextures[0];

												   	}



												    // Restarting the delay means each new target must
												    // again be held for the full wait.
												    fireRetardTimer = 0;

							   		}

						

						  	}

						  	else

						  	{

										// no bullets animation won't happen

						   				playNoBulletSound = false;

						   				noBulletSoundPlayed = false;



									   	if(aimHelperActive == true)

									   	{

											   	SetAimHelper(false);

											   	aimHelperActive = false;



						   						crosshairGUI.crosshair.texture = crosshairGUI.crosshair.switchableTextures[0];

									   	}



									    fireRetardTimer = 0;

						  }

					}

			}

			else

			{

					// Manual mode: the aim helper follows a sphere cast on the enemy-only mask,
					// and the crosshair follows a thin ray on the inspector mask. Both accept only
					// "Enemy_Gun_Collider", "Enemy_Gun_Collider_Head" and "WorldInteraction".
					if(aimMode)

					{

								RaycastHit shootRayCast;

								RaycastHit onlyEnemyRayCast;

								

							Ray ray = playerCameraCamera.ScreenPointToRay(crosshairGUI.GetCrossHairLocation());

						

							// aimHelper radial limit location

							if (Physics.SphereCast (ray, sphereCastRadius, out onlyEnemyRayCast, range, onlyEnemylayerMask)) 

							{

								if(onlyEnemyRayCast.collider.tag == "Enemy_Gun_Collider" || onlyEnemyRayCast.collider.tag == "Enemy_Gun_Collider_Head" || onlyEnemyRayCast.collider.tag == "WorldInteraction")

								{

											// we want to activate the aimhelper



										    if(aimHelperActive == false)

										    {

											    	SetAimHelper(true);

											    	aimHelperActive = true;

										    }

								}

								else

								{

											// we want to deactivate the aimhelper



										    if(aimHelperActive == true)

										    {

										    		SetAimHelper(false);

										    		aimHelperActive = false;

										    }

								}



					  		}

					  		else

					  		{

										// we want to deactivate the aimhelper



									    if(aimHelperActive == true)

									    {

									    		SetAimHelper(false);

									    		aimHelperActive = false;

									    }

					  		}



					  		// Texture changes happen only on transitions, tracked by
					  		// crossHairIsAiming.
					  		if (Physics.Raycast (ray, out shootRayCast, range, layerMaskInspector)) 

					  		{

								   	if(shootRayCast.collider.tag == "Enemy_Gun_Collider" || shootRayCast.collider.tag == "Enemy_Gun_Collider_Head" || shootRayCast.collider.tag == "WorldInteraction")

								   	{

											if(crossHairIsAiming == false)

											{

													crossHairIsAiming = true;

													crosshairGUI.crosshair.texture = crosshairGUI.crosshair.switchableTextures[2];

											}

								  	}

								   	else

								   	{

											if(crossHairIsAiming == true)

											{

													crossHairIsAiming = false;

													crosshairGUI.crosshair.texture = crosshairGUI.crosshair.switchableTextures[0];

											}



									}

						

						  	}

						  	else

						  	{

									if(crossHairIsAiming == true)

									{

											crossHairIsAiming = false;

											crosshairGUI.crosshair.texture = crosshairGUI.crosshair.switchableTextures[0];

									}

						  }

					}

			}

		}





		/// <summary>
		/// Sends the smoothing switch to the object tagged "Player", found in Awake.
		/// </summary>
		public void  SetAimHelper(bool _activate)
        
        {

				if(_activate)

				{

						swipeRotation.SendMessage("SetSmoothingForAimHelper", true);

				}

				else

				{

						swipeRotation.SendMessage("SetSmoothingForAimHelper", false);

				}

        }



		public void LateUpdate()

		{



				// For 0.25 s after a body or head hit, the hit rigidbody gets a velocity change
				// every frame. With both forces at 1, this is one unit away from the surface plus
				// one unit up.
				if (!(Time.time >= impactEndTime)) {

					if (impactTarget) {

						impactTarget.AddForce(impact, ForceMode.VelocityChange);

					}

				}





				// Plays NoAmmoSfx once for each request.
				if(playNoBulletSound)

				{

						if(!noBulletSoundPlayed)

						{

							    shootEffect_GO.SendMessage("NoAmmoSfx");

								noBulletSoundPlayed = true;          					

						}

				}

		}



		public void AutomaticReloadGun()

		{

				// Starts only when the clip is empty, rounds remain, no reload is running and the
				// object is active, since a coroutine cannot start on an inactive object.
				if(bulletsLeft == 0 && (totalBullets > bulletsLeft) &&  reloading == false && this.gameObject.activeInHierarchy)

        	 	StartCoroutine(Reload());

		}



		public void ManualReloadGun()

		{

        	 	// Unlike the automatic reload, this also refills a partly used clip.
        	 	if((totalBullets > bulletsLeft) && reloading == false && this.gameObject.activeInHierarchy)

        	 		StartCoroutine(Reload());

		}



		public void EnableAimMode()

		{

			    	aimMode = true;



					GO_Weapons.SendMessage("SetAimModeFromGuns", true);



					ammoCounter.SendMessage("AimModeEnabled", true);



					// Entering aim with an empty clip starts a reload at once.
					AutomaticReloadGun();



					UpdateAmmoText();



					// The level logic manager is looked up on first use and cached.
					if(!levelLogicManager_JS)

					{

							levelLogicManager_JS = GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(LevelLogicManager_JS)) as LevelLogicManager_JS;

					}



					GameLogicMode_JS tempGameLogicMode = levelLogicManager_JS.gameLogicMode;



					// Stealth gives back the saved range and ShootingEnemies raises it to 100; any
					// other mode leaves the range as it is.
					if(tempGameLogicMode == GameLogicMode_JS.Stealth)

					{

							SetWeaponRangeForShootingEnemies(false);

					}

					else if(tempGameLogicMode == GameLogicMode_JS.ShootingEnemies)

					{

							SetWeaponRangeForShootingEnemies(true);

					}



		}



		public void DisableAimMode()

		{

			    	aimMode = false;



					GO_Weapons.SendMessage("SetAimModeFromGuns", false);



					ammoCounter.SendMessage("AimModeEnabled", false);

		}



		public void FireNow()

		{

		    // An empty or reloading gun does not fire. Without auto-fire, when not reloading, the
		    // game controller gets this weapon's ID and the no-ammo sound plays; with auto-fire,
		    // only the no-ammo request is raised.
		    if(bulletsLeft == 0 || reloading == true)

		    {

					if(autoFireEnabled)

					{

						if(reloading == false)

						{

							playNoBulletSound = true;

						}

					}

					else

					{

				    		if(reloading == false)

				    		{

					        		gameController.SendMessage("NoRemainingAmmo", WeaponID());

									if(shootEffect_GO)

				   						shootEffect_GO.SendMessage("NoAmmoSfx");

				    		}

					}

		   		   return;

		    }

		      //

			  // Rate of fire limit

			  //

			  	nextFireTime = Time.time - Time.deltaTime;

			  	// Fires exactly one shot whatever nextFireTime was. Leaving nextFireTime about
			  	// fireRate ahead keeps a Fire call within that time from shooting again.
			  	FireOneShot();

				anim.SetTrigger ("Shoot_Gun");

				nextFireTime += fireRate;

				fireRetardTimer = 0;

		}



        public void Fire()

        {

		    // Same empty-gun handling as FireNow, but with no message to the game controller.
		    if(bulletsLeft == 0 || reloading == true)

		    {

					if(autoFireEnabled)

					{

						if(reloading == false)

						{

							playNoBulletSound = true;

						}

					}

					else

					{

				    		if(reloading == false)

				    		{

									if(shootEffect_GO)

				   						shootEffect_GO.SendMessage("NoAmmoSfx");

				    		}

					}



		   		   return;

		    }

			//

			// Rate of fire limit (TAP FOR 1 SHOOT - TAP MAINTAINED SHOOTING)

			//

		    if (Time.time - fireRate > nextFireTime)

			        nextFireTime = Time.time  - Time.deltaTime;

		    

			// Keep firing until we used up the fire time

			while (nextFireTime < Time.time && bulletsLeft != 0)

			{

				// More than one shot per call happens only when fireRate is below the elapsed
				// time. Example: fireRate 0.01 with a 0.033 s frame fires four times, and the loop
				// also stops when the clip empties.
				FireOneShot();

				anim.SetTrigger ("Shoot_Gun");

		        nextFireTime += fireRate;



				fireRetardTimer = 0;

			}



        }



        public void FireOneShot()

        {

 

			Vector3 forward = transform.TransformDirection(Vector3.forward);



			RaycastHit hit;



			if(shootEffect_GO)

			{

				// Entry 0 is the point range units along the camera's forward axis, and entry 1's
				// x holds the range; both go to the shot effect.
				Vector3[] tempBulletInfo = new Vector3[2];



				tempBulletInfo[0].x = playerCameraTransform.position.x + playerCameraTransform.forward.x*range;

				tempBulletInfo[0].y = playerCameraTransform.position.y + playerCameraTransform.forward.y*range;

				tempBulletInfo[0].z = playerCameraTransform.position.z + playerCameraTransform.forward.z*range;



				tempBulletInfo[1].x = range;



				shootEffect_GO.SendMessage("OnAttackStart", tempBulletInfo);

			}



		  	// The hit test uses a ray through the crosshair on screen, not the gun's own forward
		  	// axis.
		  	Ray ray = playerCameraCamera.ScreenPointToRay(crosshairGUI.GetCrossHairLocation());



		  	if (Physics.Raycast(ray, out hit, range, layerMaskInspector))

		  	{

				// A hit on a collider named "EnemySphereCollider" sends no damage and no alert,
				// but the round is still used.
				if(hit.collider.name != "EnemySphereCollider")

				{

						if(hit.collider.tag == "Enemy_Gun_Collider_Head" || hit.collider.tag == "MadnessPatientHead")

						{

			   				  // Layout: damage, then the hit normal x, y, z, then the hit point x,
			   				  // y, z. With the defaults a head shot deals 10 + 20 = 30.
			   				  float[] hitParamsHeadShot;



							  hitParamsHeadShot = new float[7];



							  hitParamsHeadShot[0] = damage + additionalHeadDamage;

							  hitParamsHeadShot[1] = hit.normal.x;

							  hitParamsHeadShot[2] = hit.normal.y;

							  hitParamsHeadShot[3] = hit.normal.z;

							  hitParamsHeadShot[4] = hit.point.x;

							  hitParamsHeadShot[5] = hit.point.y;

							  hitParamsHeadShot[6] = hit.point.z;



								// Sets up the timed push that LateUpdate applies.
								if (hit.rigidbody) {

                        			impactTarget = hit.rigidbody;

                        			impactEndTime = Time.time + 0.25f;

                        			impact = -hit.normal * impactForce;

                        			impact += Vector3.up * upImpactForce;

                    			}



							   hit.collider.gameObject.SendMessageUpwards("ApplyGunDamageHeadShot",

									hitParamsHeadShot, 

									SendMessageOptions.DontRequireReceiver);



				                // Gun instantiate blood (HeadShot) in main script

						   		gameController.SendMessage("PlayerGunInstantiateBlood", hit);



							   	// Sound and bubble

							   	playerSphereCollider.SendMessage("EnemyGoToCheckInAPoint", hit.point);

						}

						else

						{

							   if(hit.collider.tag == "Enemy_Gun_Collider" || hit.collider.tag == "MadnessPatient")

						       {

			   				  		float[] hitParamsBody;



					          		hitParamsBody = new float[7];



							  		hitParamsBody[0] = damage;

							  		hitParamsBody[1] = hit.normal.x;

							  		hitParamsBody[2] = hit.normal.y;

							  		hitParamsBody[3] = hit.normal.z;

							  		hitParamsBody[4] = hit.point.x;

							  		hitParamsBody[5] = hit.point.y;

							  		hitParamsBody[6] = hit.point.z;



									  if (hit.rigidbody) {

		                      			  impactTarget = hit.rigidbody;

		                        			impactEndTime = Time.time + 0.25f;

		                        			impact = -hit.normal * impactForce;

		                        			impact += Vector3.up * upImpactForce;

		                    		  }



					   		  		hit.collider.gameObject.SendMessageUpwards("ApplyGunDamage",

									hitParamsBody, 

									SendMessageOptions.DontRequireReceiver);



				                	// Gun instantiate blood (Body) in main script

						   			gameController.SendMessage("PlayerGunInstantiateBlood", hit);



							   	  	// Sound and bubble

							   	  	playerSphereCollider.SendMessage("EnemyGoToCheckInAPoint", hit.point);

						       }

						       else

						       {

						       			// World objects take one physical force at the hit point
						       			// instead of the timed push.
						       			if(hit.collider.tag == "WorldInteraction")

						          		{

			   				  					float[] hitParamsWorldInteraction;



					          					hitParamsWorldInteraction = new float[7];



							  					hitParamsWorldInteraction[0] = damage;

							  					hitParamsWorldInteraction[1] = hit.normal.x;

							  					hitParamsWorldInteraction[2] = hit.normal.y;

							  					hitParamsWorldInteraction[3] = hit.normal.z;

							  					hitParamsWorldInteraction[4] = hit.point.x;

							  					hitParamsWorldInteraction[5] = hit.point.y;

							  					hitParamsWorldInteraction[6] = hit.point.z;



											  	if (hit.rigidbody)

											  		hit.rigidbody.AddForceAtPosition(force * -hit.normal, hit.point);



					   		  					hit.collider.gameObject.SendMessageUpwards("ApplyGunDamage",

											      hitParamsWorldInteraction, 

											      SendMessageOptions.DontRequireReceiver);



								    	    	if (hitParticles)

								    	    	{

		       									   		// Create a particle emitter and force it to emit for this hit

		       									   		ParticleEmitter collisionParticles = Instantiate(hitParticles, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal)) as ParticleEmitter;

		       											// Emit is called on hitParticles after it is moved
		       											// to the hit point. The clone gets autodestruct, so
		       											// it removes itself once its particles end.
		       											hitParticles.transform.position = hit.point;

		       											hitParticles.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);

							       				    	hitParticles.Emit();



					       							(collisionParticles.GetComponent(typeof(ParticleAnimator)) as ParticleAnimator).autodestruct = true; // for destroying particles when they finish

									    		}

								    	    	

								    	    	playerSphereCollider.SendMessage("EnemyGoToCheckForPlayer");

						         		}

						         		else

						         		{

						        			if (hitParticles)

								    	    {

		       										// Create a particle emitter and force it to emit for this hit

		       										ParticleEmitter errorCollisionParticles = Instantiate(hitParticles, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal)) as ParticleEmitter;

		       										hitParticles.transform.position = hit.point;

		       										hitParticles.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);

							       				    hitParticles.Emit();



					       									(errorCollisionParticles.GetComponent(typeof(ParticleAnimator)) as ParticleAnimator).autodestruct = true; // for destroying particles when they finish

									    	}



											  	if (hit.rigidbody)

											  		hit.rigidbody.AddForceAtPosition(force * -hit.normal, hit.point);



											  		playerSphereCollider.SendMessage("EnemyGoToCheckForPlayer");

						         		}

					        	}

						}

				 }

	    }

	    else

	    {

								// A miss still alerts the player sphere collider object.
								playerSphereCollider.SendMessage("EnemyGoToCheckForPlayer");

	    }

			

		   	// Every shot that reaches this point costs one round from the clip, one from the total
		   	// and one toward the next clip removal.
		   	bulletsLeft--;

		   	totalBullets--;

			usedBullets++;



			SavedBulletsLeft() = bulletsLeft;

			SavedTotalBullets() = totalBullets;

			SavedUsedBullets() = usedBullets;



			// A clip is taken off the inventory stack every bulletsPerClip shots, so one clip
			// is used for each clip's worth of rounds fired.
			if(usedBullets == bulletsPerClip)

			{

					// remove a clip and modify usedBullets to zero

					clips--;

					// Example: the 15th shot since the last removal drops clips by one and starts
					// the count again at 0.
					usedBullets = 0;



					SavedClips() = clips;

				    SavedUsedBullets() = usedBullets;



					// Update the clips number in the Inventory -- InventoryDisplay updatedList



					if(inventoryDisplay.UpdatedList.Length > 0)

					{

							// The loop has no break, so every inventory item with the ammo ID
							// loses one from its stack, and the save state keeps the last one's
							// stack.
							for (var i = 0; i < inventoryDisplay.UpdatedList.Length; ++i)

							{

								// The save state's actual clip count is written from the stack
								// after the decrement.
								if(((inventoryDisplay.UpdatedList[i].GetComponent(typeof(Item))) as Item).ID_Weapon == AmmoItemID())

								{

										((inventoryDisplay.UpdatedList[i].GetComponent(typeof(Item))) as Item).stack = ((inventoryDisplay.UpdatedList[i].GetComponent(typeof(Item))) as Item).stack - 1;



										SavedActualClips() = ((inventoryDisplay.UpdatedList[i].GetComponent(typeof(Item))) as Item).stack;

								}

							}

					}

			}



			// Register the time of shot

		   	m_LastFrameShot = Time.frameCount;

		   	enabled = true;



		   	UpdateAmmoText();

        }

        
        public IEnumerator Reload()
        
        {

					// Nothing happens when no rounds remain or the clip is already full, except
					// the ammo text refresh.
					if(totalBullets > 0 && bulletsLeft != bulletsPerClip)

					{

							shootEffect_GO.SendMessage("ReloadSfx");



							reloading = true;

							anim.SetTrigger("Reload_Gun");



							yield return new WaitForSeconds (reloadTime);



							// totalBullets already includes loaded rounds, so nothing is
							// subtracted. With 40 total the clip is set to 15, and with 9 total it
							// is set to 9.
							if(totalBullets > bulletsPerClip)

							{

								bulletsLeft = bulletsPerClip;

								SavedBulletsLeft() = bulletsLeft;

								reloading = false;

							}

							else

							{

								bulletsLeft = totalBullets;

								SavedBulletsLeft() = bulletsLeft;

								reloading = false;

							}

					}



				    // Runs in both cases; after a reload it runs only once the wait is over.
				    UpdateAmmoText();

		}



        public IEnumerator ReloadForStartLevel()
        
        {

					// Same as Reload, but without the reload sound or animation.
					if(totalBullets > 0 && bulletsLeft != bulletsPerClip)

					{

								reloading = true;

								
								yield return new WaitForSeconds (reloadTime);



								if(totalBullets > bulletsPerClip)

								{

										bulletsLeft = bulletsPerClip;

										SavedBulletsLeft() = bulletsLeft;

										reloading = false;

								}

								else

								{

										bulletsLeft = totalBullets;

										SavedBulletsLeft() = bulletsLeft;

										reloading = false;

								}

					}



					UpdateAmmoText();

		}



       public void UpdateAmmoText()
       
       {

				if(totalBullets > 0)

				{

						var actualGunInformation = new int[3];



						actualGunInformation[0] = bulletsLeft;



						// The counter shows the reserve as totalBullets minus the loaded rounds;
						// entry 2 names this weapon to the counter.
						actualGunInformation[1] = totalBullets-bulletsLeft;



						actualGunInformation[2] = WeaponID();



						ammoCounter.SendMessage("UpdateFireWeaponAmmoCounter", actualGunInformation);



						if(aimMode == true)

						{

								// In aim mode every refresh checks for an empty clip, so firing
								// the last round starts a reload right away.
								AutomaticReloadGun();

						}

				}

				else

				{

						// With no rounds at all, the counter gets zeros for both values but still
						// gets the weapon ID.
						var noWeaponInformation = new int[3];



						noWeaponInformation[0] = 0;



						noWeaponInformation[1] = 0;



						noWeaponInformation[2] = WeaponID();



						ammoCounter.SendMessage("UpdateFireWeaponAmmoCounter", noWeaponInformation);

				}



		}



		public int GetBulletsLeft()

		{

				return bulletsLeft;

		}



		// The 9 mm gun is weapon 1, its clips are the inventory item 8 and its counters are the
		// gun fields of the equipment save; the shotgun has its own.
		protected virtual int WeaponID() { return 1; }

		protected virtual int AmmoItemID() { return 8; }

		/// <summary>
		/// Ref returns let statements like SavedBulletsLeft() = bulletsLeft write straight into the
		/// save-state field; an override points them at another weapon's fields.
		/// </summary>
		protected virtual ref int SavedActualClips() { return ref inventoryContentForSave.actualGunClips; }

		protected virtual ref int SavedClips() { return ref inventoryContentForSave.gunClips; }

		protected virtual ref int SavedBulletsLeft() { return ref inventoryContentForSave.gunBulletsLeft; }

		protected virtual ref int SavedTotalBullets() { return ref inventoryContentForSave.gunTotalBullets; }

		protected virtual ref int SavedUsedBullets() { return ref inventoryContentForSave.gunUsedBullets; }



		public void SetWeaponValues_ForC()

		 {

				// Layout sent to GO_Weapons: range, fireRate, damage, fireRetardWaitTime.
				var newWeaponInfo = new float[4];



				newWeaponInfo[0] = range;

				newWeaponInfo[1] = fireRate;

				newWeaponInfo[2] = damage;

				newWeaponInfo[3] = fireRetardWaitTime;



				// GO_Weapons is found by name if it was not assigned.
				if(!GO_Weapons)

				   GO_Weapons = GameObject.Find("GO_Weapons");



					GO_Weapons.SendMessage("SetActualWeaponValues_GunM9", newWeaponInfo);

		 }



		 public void SetWeaponRangeForShootingEnemies(bool _shootingEnemyActive)

		 {

		 		if(_shootingEnemyActive)

		 		{

		 				// The first enable saves the current range, and later enables keep that
		 				// value. The cast truncates, so a range of 62.5 is restored as 62.
		 				if(shootingEnemy_PrevoiusWeaponRange == -1)

		 				{

		 						shootingEnemy_PrevoiusWeaponRange = (int) range;

		 						range = shootingEnemy_MaxedWeaponRange;

		 				}

		 		}

		 		else

		 		{

		 				// Disable restores the saved range and clears the slot back to -1; without
		 				// a saved range it does nothing.
		 				if(shootingEnemy_PrevoiusWeaponRange != -1)

		 				{

	    							range = shootingEnemy_PrevoiusWeaponRange;

		 		    				shootingEnemy_PrevoiusWeaponRange = -1;

		 				}

		 		}

		 }

}

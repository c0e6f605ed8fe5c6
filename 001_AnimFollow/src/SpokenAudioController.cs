/*
 * Plays voice lines for enemies and the player, plus a few pickup sounds. Enemy lines use clips
 * assigned in the inspector, while player and fight lines are loaded at call time from Resources
 * by appending a random index below the matching count to a path prefix. Every voice line goes
 * through one shared AudioSource that is moved to the speaker's position before PlayOneShot. In
 * sniper or open-world levels all voice methods stay silent and the patrol coroutine is never
 * started; PlayInGameAudio is the only method not gated that way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpokenAudioController : MonoBehaviour {

	private ActiveEnemyManager activeEnemyManager;

	/// <summary>
	/// Each count is the number of numbered clips under the matching path, so valid names run from
	/// 0 to count minus 1.
	/// </summary>
	public int patrolCount;
	public int distractedCount;
	public int foundPlayerCount;
	public int shootCount;
	public int searchCount;
	public int enemyLostPlayerCount;
	public int enemyHitCount;
	public int interactionStartCount;
	public int interactionEndCount;
	public int useItemCount;
	public int danielHitCount;
	public int madnessHappenedCount;
	public int madnessFakeKillCount;

	public int fightHitCount;
	public int fightBlockCount;
	public int fightCounterRightCount;
	public int fightCounterWrongCount;
	public int fightEnemyIntimidationCount;
	public int fightNextHitLastCount;
	public int fightKillWithWeaponCount;

	public string enemyFolder_Patrol = "Audio/Enemies/Patrol/";
	public string enemyFolder_Distracted = "Audio/Enemies/Distracted/";
	public string enemyFolder_FoundPlayer = "Audio/Enemies/FoundPlayer/";
	public string enemyFolder_Shoot = "Audio/Enemies/Shoot/";
	public string enemyFolder_Search = "Audio/Enemies/Search/";
	public string enemyFolder_LostPlayer = "Audio/Enemies/LostPlayer/";
	public string enemyFolder_Hit = "Audio/Enemies/Hit/";
	
	public string danielFolder_InteractionStart = "Audio/Daniel/InteractionStart/";
	public string danielFolder_InteractionEnd = "Audio/Daniel/InteractionEnd/";
	public string danielFolder_UseItem = "Audio/Daniel/UseItem/";
	public string danielFolder_Hit = "Audio/Daniel/Hit/";
	/// <summary>
	/// These prefixes end in a partial file name rather than a slash, and the index is appended
	/// directly, e.g. MadnessEffect_ plus 2.
	/// </summary>
	public string danielFolder_MadnessHappened = "Audio/Daniel/MadnessEffects/MadnessEffect_";
	public string danielFolder_MadnessFakeKill = "Audio/Daniel/MadnessEffects/FakeKills/FakeKill_";
	
	public string fightHitFolder = "Audio/Fight/Hits/Hit_";
	public string fightBlockFolder = "Audio/Fight/Blcok/Block_";
	public string fightCounterRightFolder = "Audio/Fight/CounterRight/CounterRight_";
	public string fightCounterWrongFolder = "Audio/Fight/CounterWrong/CounterWrong_";
	public string fightEnemyIntimidationFolder = "Audio/Fight/EnemyIntimidations/EnemyIntimidation_";
	public string fightNextHitLastFolder = "Audio/Fight/NextHitIsLast/NextHitIsLast_";
	public string fightKillWithWeaponFolder = "Audio/Fight/KillWithWeapons/KillWithWeapon_";

	public AudioClip enemyPatrol;
	public AudioClip enemyDistracted;
	public AudioClip enemyfoundPlayer;
	/// <summary>
	/// EnemyKilled picks one entry at random, so the array needs at least one clip.
	/// </summary>
	public AudioClip[] enemyHit = new AudioClip[0];
	public AudioSource spokeAudioSource;
	
	/// <summary>
	/// Shared cooldown for the distracted and found-player lines: either one blocks both until
	/// CheckIfFoundCanTalkAgain sets it back.
	/// </summary>
	private bool canPlayFoundPlayerAudio =true;
	/// <summary>
	/// Rebuilt from scratch on each patrol tick, so enemies destroyed or disabled since the last
	/// tick are not picked.
	/// </summary>
	private List<GameObject> activeEnemiesList = new List<GameObject>();
	private DoneLastPlayerSighting doneLastPlayerSighting;
	private DonePlayerHealth donePlayerHealth;
	private Transform playerTransform;
	private LevelLogicManager levelLogicManager;
	/// <summary>
	/// Each Vector2 is a min/max range in seconds for a random wait.
	/// </summary>
	public Vector2 patrolWaitTimeBetweenAudios;
	public Vector2 seeWaitTimeBetweenAudios;
	public Vector2 chaseWaitTimeBetweenAudios;
	public Vector2 searchWaitTimeBetweenAudios;
	public int clipID_Ammo = 0;
	public AudioClip AudioClip_Ammo;
	public int clipID_UnlockKeyAxe = 1;
	public AudioClip AudioClip_UnlockKeyAxe;
	public int clipID_UnlockKeyLaser = 2;
	public AudioClip AudioClip_UnlockKeyLaser;
	public int clipID_UnlockKeyTnt = 3;
	public AudioClip AudioClip_UnlockKeyTnt;
	public int clipID_UnlockItemPicked = 4;
	public AudioClip AudioClip_UnlockItemPicked;
	

	void Start () {
		activeEnemyManager = GetComponent<ActiveEnemyManager>();
		doneLastPlayerSighting = GetComponent<DoneLastPlayerSighting>();
		// Start expects an object tagged Player that carries DonePlayerHealth, and
		// ActiveEnemyManager, DoneLastPlayerSighting and LevelLogicManager on this same object.
		playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		donePlayerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<DonePlayerHealth>();
		levelLogicManager = GetComponent<LevelLogicManager>();		

		if(!levelLogicManager.isSniperLevel && !levelLogicManager.openWorldLevel)
			StartCoroutine(EnemyPatrolSpokeController());
	}

	// ENEMY PATROL
	IEnumerator EnemyPatrolSpokeController()
	{
		// The loop ends once health is zero or below; the check after the wait also skips building
		// the list on the tick the player dies.
		while(donePlayerHealth.health > 0)
		{
			float _waitTimeBetweenAudios = Random.Range(patrolWaitTimeBetweenAudios.x, patrolWaitTimeBetweenAudios.y);
			yield return new WaitForSeconds( _waitTimeBetweenAudios);


			activeEnemiesList.Clear();
			
			if(donePlayerHealth.health > 0)
			{
				for(int i=0; i<activeEnemyManager.endLevelController.enemiesInLevel.Count; i++)
				{
					// The first test skips destroyed entries, which Unity compares as null; the
					// second skips enemies inactive in the hierarchy.
					if(activeEnemyManager.endLevelController.enemiesInLevel[i]  && activeEnemyManager.endLevelController.enemiesInLevel[i].activeInHierarchy)
						activeEnemiesList.Add(activeEnemyManager.endLevelController.enemiesInLevel[i]);
				}
			}
			
			if(activeEnemiesList.Count > 0)
			{
				// One random active enemy is chosen per tick and speaks only if its current action
				// is patrol, so a tick can pass in silence.
				int slectedEnemy = Random.Range(0, activeEnemiesList.Count);
				
				DoneEnemyAI enemyAI = activeEnemiesList[slectedEnemy].GetComponent<DoneEnemyAI>();		
				
				if(enemyAI.actualEnemyAction == DoneEnemyAI.EnemyActions.patrol)		// ENEMY_PATROLLING
				{
					EnemyPatrolling(activeEnemiesList[slectedEnemy].transform);
				}
			}
			
		}
	}


	IEnumerator CheckIfFoundCanTalkAgain()
	{
		// With seeWaitTimeBetweenAudios of (3, 6), the next distracted or found-player line can
		// play after a random 3 to 6 seconds.
		yield return new WaitForSeconds( Random.Range(seeWaitTimeBetweenAudios.x, seeWaitTimeBetweenAudios.y) );
		canPlayFoundPlayerAudio=true;
	}



	public void EnemyPatrolling(Transform _enemyTransform)
	{
		if(!levelLogicManager.isSniperLevel && !levelLogicManager.openWorldLevel)
			PlaySpokenAudioOnPosition(enemyPatrol, _enemyTransform.position);
	}

	public void EnemyDistracted(Transform _enemyTransform)
	{
		if(canPlayFoundPlayerAudio && !levelLogicManager.isSniperLevel && !levelLogicManager.openWorldLevel)
		{
			// The flag is cleared before the coroutine starts, so repeated calls in the same frame
			// play only one line.
			canPlayFoundPlayerAudio = false;
			StartCoroutine(CheckIfFoundCanTalkAgain());
			PlaySpokenAudioOnPosition(enemyDistracted, _enemyTransform.position);
		}
	}
	
	public void EnemyFoundPlayer(Transform _enemyTransform, DoneEnemyAI _doneEnemyAI)
	{
		if(!levelLogicManager.isSniperLevel && !levelLogicManager.openWorldLevel)
		{
			if(canPlayFoundPlayerAudio)
			{
				canPlayFoundPlayerAudio = false;
				StartCoroutine(CheckIfFoundCanTalkAgain());
				PlaySpokenAudioOnPosition(enemyfoundPlayer, _enemyTransform.position);
			}
		}
	}
	
	public void EnemyKilled(Transform _enemyTransform)
	{
		if(!levelLogicManager.isSniperLevel && !levelLogicManager.openWorldLevel)
			PlaySpokenAudioOnPosition(enemyHit[Random.Range(0, enemyHit.Length)], _enemyTransform.position);	
	}

	public void PlayerInteractionStart()
	{
		if(!levelLogicManager.isSniperLevel && !levelLogicManager.openWorldLevel)
			PlaySpokenAudioOnPosition(Resources.Load(danielFolder_InteractionStart + Random.Range(0, interactionStartCount)) as AudioClip, donePlayerHealth.transform.position);
	}

	public void PlayerInteractionEnd()
	{
		if(!levelLogicManager.isSniperLevel && !levelLogicManager.openWorldLevel)
			PlaySpokenAudioOnPosition(Resources.Load(danielFolder_InteractionEnd + Random.Range(0, interactionEndCount)) as AudioClip, donePlayerHealth.transform.position);
	}

	public void PlayerUseItem()
	{
		if(!levelLogicManager.isSniperLevel && !levelLogicManager.openWorldLevel)
			PlaySpokenAudioOnPosition(Resources.Load(danielFolder_UseItem + Random.Range(0, useItemCount)) as AudioClip, donePlayerHealth.transform.position);
	}

	public void PlayerDamaged()
	{
		if(!levelLogicManager.isSniperLevel && !levelLogicManager.openWorldLevel)
			PlaySpokenAudioOnPosition(Resources.Load(danielFolder_Hit + Random.Range(0, danielHitCount)) as AudioClip, donePlayerHealth.transform.position);
	}

	public void PlayerMadnessHappened()
	{
		if(!levelLogicManager.isSniperLevel && !levelLogicManager.openWorldLevel)
			PlaySpokenAudioOnPosition(Resources.Load(danielFolder_MadnessHappened + Random.Range(0, madnessHappenedCount)) as AudioClip, donePlayerHealth.transform.position);
	}

	public void PlayerMadnessFakeKill(int _clip)
	{
		if(!levelLogicManager.isSniperLevel && !levelLogicManager.openWorldLevel)
			PlaySpokenAudioOnPosition(Resources.Load(danielFolder_MadnessFakeKill + _clip) as AudioClip, donePlayerHealth.transform.position);
	}
	
	public void FightHit(int _kind)
	{
		if(!levelLogicManager.isSniperLevel && !levelLogicManager.openWorldLevel)
		{
			// Kinds 0 to 6 map to hit, block, correct counter, wrong counter, enemy intimidation,
			// next-hit-is-last and weapon kill; any other value plays nothing.
			switch(_kind)
			{
			case 0:
				PlaySpokenAudioOnPosition(Resources.Load(fightHitFolder + Random.Range(0, fightHitCount)) as AudioClip, donePlayerHealth.transform.position);	
				break;
			case 1:
				PlaySpokenAudioOnPosition(Resources.Load(fightBlockFolder + Random.Range(0, fightBlockCount)) as AudioClip, donePlayerHealth.transform.position);	
				break;
			case 2:
				PlaySpokenAudioOnPosition(Resources.Load(fightCounterRightFolder + Random.Range(0, fightCounterRightCount)) as AudioClip, donePlayerHealth.transform.position);	
				break;
			case 3:
				PlaySpokenAudioOnPosition(Resources.Load(fightCounterWrongFolder + Random.Range(0, fightCounterWrongCount)) as AudioClip, donePlayerHealth.transform.position);	
				break;
			case 4:
				PlaySpokenAudioOnPosition(Resources.Load(fightEnemyIntimidationFolder + Random.Range(0, fightEnemyIntimidationCount)) as AudioClip, donePlayerHealth.transform.position);	
				break;
			case 5:
				PlaySpokenAudioOnPosition(Resources.Load(fightNextHitLastFolder + Random.Range(0, fightNextHitLastCount)) as AudioClip, donePlayerHealth.transform.position);	
				break;
				case 6:
				PlaySpokenAudioOnPosition(Resources.Load(fightKillWithWeaponFolder + Random.Range(0, fightKillWithWeaponCount)) as AudioClip, donePlayerHealth.transform.position);	
				break;
				
			}
		}
	}



	public void PlaySpokenAudioOnPosition(AudioClip _audioClip, Vector3 _position)
	{
		// Because the single source is moved, a new line also relocates any earlier line still
		// playing from it.
		spokeAudioSource.transform.position = _position;
		spokeAudioSource.PlayOneShot(_audioClip);
	}

	

	

	public void PlayInGameAudio(int _audioID)
	{
		// The case numbers match the clipID field defaults, and PlayClipAtPoint plays at default
		// volume at the player's position.
		switch(_audioID)
		{
		case 0:	// ammo
			AudioSource.PlayClipAtPoint(AudioClip_Ammo, playerTransform.position);
			break;
		case 1:	// unlockKeyAxe
			AudioSource.PlayClipAtPoint(AudioClip_UnlockKeyAxe, playerTransform.position);
			break;
		case 2:	// unlockKeyLaser
			AudioSource.PlayClipAtPoint(AudioClip_UnlockKeyLaser, playerTransform.position);
			break;
		case 3:	// unlockKeyTnt
			AudioSource.PlayClipAtPoint(AudioClip_UnlockKeyTnt, playerTransform.position);
			break;
		case 4:	// unloackItemPicked
			AudioSource.PlayClipAtPoint(AudioClip_UnlockItemPicked, playerTransform.position);
			break;
		}
	}
}

/*
 * Keeps the state of the mission being played: the scene to load, its id and type, a frame timer,
 * and the reward object rolled for open-world, sniper and reward draws. Start fetches the player,
 * mission-save and weapon-parts components from the object tagged "PlayerInformation", so every
 * save, unlock and reward method needs Start to have run first. SetActualMissionData fixes id and
 * missionType, and these pick the save entry and branch used by the later save and reward calls.
 * SetOpenWorldObjectToFind fills parallel candidate lists that the CreateNew... methods draw from;
 * each draw first clears the chosen object, then writes its kind, id, texture, name and amount.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ActualMissionData : MonoBehaviour {

	/// <summary>
	/// Scene name read by AdditiveLoadLevel for its additive load and returned by
	/// GetActualMissionName.
	/// </summary>
	public string missionToLoad = string.Empty;
	/// <summary>
	/// Index into listOfMissionsForSave.missionList (or owMissionsBestTime when missionType is 5)
	/// for every save, unlock and reward lookup.
	/// </summary>
	public int  id;

	/// <summary>
	/// Chooses the branch in SaveMissionParameters (0, 1, 2 or 5); UnlockNextMission acts only when
	/// it is 0.
	/// </summary>
	public int  missionType;
	public int  missionMoney;
	public int  missionTime;
	/// <summary>
	/// Set by SaveMissionParameters when the run fills an empty best time or beats the stored one;
	/// cleared by SetActualMissionData and ResetForLevelRestart.
	/// </summary>
	public bool newBestTime;
	public bool secretFounded;

	/// <summary>
	/// Kind of the rolled object as the CreateNew... methods set it: -1 none, 0 entry from the item
	/// lists, 1 entry from the weapon lists, 2 diamond amount, 3 money amount.
	/// </summary>
	public int openWorldObjectKind;
	public int openWorldObjectID;
	public Texture openWorldObjectTexture;
	public string openWorldObjectName;
	public int openWorldObjectDiamonds;
	public int openWorldObjectMoney;

	/// <summary>
	/// The id, texture and name lists are parallel: index i in each describes the same candidate,
	/// and every draw reads all three with one index.
	/// </summary>
	public List<int> openWorldPossibleItemsList = new List<int>();
	public List<int> openWorldPossibleWeaponsList = new List<int>();
	
	public List<Texture> openWorldPossibleItemsTextureList = new List<Texture>();
	public List<Texture> openWorldPossibleWeaponsTextureList = new List<Texture>();

	public List<string> openWorldPossibleItemsNameList = new List<string>();
	public List<string> openWorldPossibleWeaponsNameList = new List<string>();





	/// <summary>
	/// Nothing in this class sets enableTimer to true; StopTimer only clears it, and LateUpdate
	/// only counts while it is set.
	/// </summary>
	public bool enableTimer;
	/// <summary>
	/// Seconds accumulated since the last ResetLevelTimer; SaveMissionParameters stores it as a
	/// best time.
	/// </summary>
	public float missionTimer;




	private GameObject playerInformation_GO;
	private PlayerInformation playerInformation;
	private ListOfMissionsForSave listOfMissionsForSave;



	private PartsNeddedSaveState partsNeededSaveState;



	/// <summary>
	/// Null until SetLoadingTexture is called; GetLoadingTexture hands it back.
	/// </summary>
	private Texture actualLoadingTexture;

	void Start ()
	{
		// FindGameObjectWithTag returns null when no object carries the tag, and the GetComponent
		// call on the next line would then throw.
		playerInformation_GO = GameObject.FindGameObjectWithTag("PlayerInformation");
		playerInformation = playerInformation_GO.GetComponent<PlayerInformation>();
		listOfMissionsForSave = playerInformation_GO.GetComponent<ListOfMissionsForSave>();
		partsNeededSaveState = playerInformation_GO.GetComponent<PartsNeddedSaveState>();
	}

	/// <summary>
	/// Metodo utilizzato quando avviene il SetUp delle OW level
	/// </summary>
	/// <param name="MissionName">Mission name.</param>
	/// <param name="ID">Mission ID.</param>
	/// <param name="MissionType">Mission type.</param>
	/// <param name="Money">Money.</param>
	/// <param name="_Time">Time.</param>
	public void SetActualMissionData (string MissionName, int ID, int MissionType, int Money, int _Time, bool _secretFounded)
	{
		missionToLoad = MissionName;
		id = ID;
		missionType = MissionType;
		missionMoney = Money;
		missionTime = _Time;

		// A new mission starts with no best-time flag, while the secret flag comes from the caller
		// so a mission can begin with its secret already recorded.
		newBestTime = false;
		secretFounded = _secretFounded;
	}


	/// <summary>
	/// Metodo utilizzato per il GestioneMissioni per cambiare il nome della mission per caricare il livello successivo
	/// </summary>
	/// <param name="_missionName">_mission name.</param>
	public void SetNextMissionNameOnly (string _missionName)
	{
		// Only the scene name changes; id, type and timer keep the previous mission's values, so
		// saves still go to the old id until SetActualMissionData runs again.
		missionToLoad = _missionName;
	}

	/// <summary>
	/// Metodo utilizzato per ritornare il nome della mission da caricare
	/// </summary>
	/// <returns>The actual mission name.</returns>
	public string GetActualMissionName ()
	{
		return missionToLoad;
	}




	public void ResetLevelTimer ()
	{
		// The timer is not stopped here; if enableTimer is still true, counting resumes from zero
		// on the next LateUpdate.
		missionTimer = 0;
	}

	void LateUpdate()
	{
		if(enableTimer)
		{
			// Time.deltaTime is scaled time, so the timer slows with Time.timeScale and stands
			// still while timeScale is 0.
			missionTimer = missionTimer + Time.deltaTime;
		} 
	}

	public void StopTimer ()
	{
		enableTimer = false;
	}

	public void UnlockNextMission ()
	{
		// Only type 0 missions unlock anything. Example: id 3 unlocks entry 4; if entry 4
		// isSniperMission, entry 5 is unlocked too when 5 <= totalMissionNumber. The bound is
		// inclusive, so totalMissionNumber itself is used as an index.
		if(missionType == 0 && id+1 <= listOfMissionsForSave.totalMissionNumber)
		{
			listOfMissionsForSave.missionList[id+1].isLocked = false;

			if(listOfMissionsForSave.missionList[id+1].isSniperMission && id+2 <= listOfMissionsForSave.totalMissionNumber)
			{
				listOfMissionsForSave.missionList[id+2].isLocked = false;
			}
		}


	}




	public void SaveSniperHordeCompleted (int _hordeNumber)
	{
		// Each horde number maps to one save flag: 0 storyGoldSkullTaken, 1
		// storyRewardTaken_Hidden, 2 storyRewardTaken_Kill, 3 secretFounded. A gold skull is added
		// only when that flag flips from false, so repeating a horde adds nothing, and any other
		// number does nothing.
		if(_hordeNumber == 0)
		{
			if(!listOfMissionsForSave.missionList[id].storyGoldSkullTaken)
			{
				listOfMissionsForSave.missionList[id].storyGoldSkullTaken = true;
				playerInformation.AddOneGoldSkull();
			}

		} else if(_hordeNumber == 1){

			if(!listOfMissionsForSave.missionList[id].storyRewardTaken_Hidden)
			{
				listOfMissionsForSave.missionList[id].storyRewardTaken_Hidden = true;
				playerInformation.AddOneGoldSkull();
			}
		} else if(_hordeNumber == 2){

			if(!listOfMissionsForSave.missionList[id].storyRewardTaken_Kill)
			{
				listOfMissionsForSave.missionList[id].storyRewardTaken_Kill = true;
				playerInformation.AddOneGoldSkull();
			}

		} else if(_hordeNumber == 3){

			if(!listOfMissionsForSave.missionList[id].secretFounded)
			{
				listOfMissionsForSave.missionList[id].secretFounded = true;
				playerInformation.AddOneGoldSkull();
			}
		}
	}

	public bool[] GetSniperHordeCompleted ()
	{
		// The indexes follow the same order as SaveSniperHordeCompleted, so a caller can pass
		// index i back as the horde number.
		bool[] storyRewardTaken = new bool[4];

		for(int i = 0; i < storyRewardTaken.Length; i++)
		{
			storyRewardTaken[i] = false;	
		}

		if(listOfMissionsForSave.missionList[id].storyGoldSkullTaken)
		{
			storyRewardTaken[0] = true;
		}
		
		if(listOfMissionsForSave.missionList[id].storyRewardTaken_Hidden)
		{
			storyRewardTaken[1] = true;
		}
		
		if(listOfMissionsForSave.missionList[id].storyRewardTaken_Kill)
		{
			storyRewardTaken[2] = true;
		} 

		if(listOfMissionsForSave.missionList[id].secretFounded)
		{
			storyRewardTaken[3] = true;
		} 

		return storyRewardTaken;

	}




	public void SaveMissionParameters (bool[] _storyRewardTaken = null, bool _secretFoundedDuringThisLevel = false)
	{
		// Each branch stores the timer as best time when none is stored (value <= 0) or when the
		// run is faster. Example: stored 0, timer 42.5 stores 42.5; stored 40, timer 42.5 keeps
		// 40. newBestTime is only ever set to true here, never cleared. Any missionType other than
		// 0, 1, 2 or 5 saves nothing.
		switch (missionType)
		{
		case 0 : 

			if(listOfMissionsForSave.missionList[id].storyBestTime <= 0)
			{
				listOfMissionsForSave.missionList[id].storyBestTime = missionTimer;
				newBestTime = true;
			} else if(missionTimer < listOfMissionsForSave.missionList[id].storyBestTime)
			{
				listOfMissionsForSave.missionList[id].storyBestTime = missionTimer;
				newBestTime = true;
			}

			// _storyRewardTaken must hold at least three entries in this branch; with the default
			// null, indexing throws. Each skull is added only when the save flag was false and
			// this run reports it true, so replays add no more skulls.
			if(!listOfMissionsForSave.missionList[id].storyGoldSkullTaken && _storyRewardTaken[0])
			{
				listOfMissionsForSave.missionList[id].storyGoldSkullTaken = _storyRewardTaken[0];
				playerInformation.AddOneGoldSkull();
			}

			if(!listOfMissionsForSave.missionList[id].storyRewardTaken_Hidden && _storyRewardTaken[1])
			{
				listOfMissionsForSave.missionList[id].storyRewardTaken_Hidden = _storyRewardTaken[1];
				playerInformation.AddOneGoldSkull();
			}

			if(!listOfMissionsForSave.missionList[id].storyRewardTaken_Kill && _storyRewardTaken[2])
			{
				listOfMissionsForSave.missionList[id].storyRewardTaken_Kill = _storyRewardTaken[2];
				playerInformation.AddOneGoldSkull();
			}


			if(!listOfMissionsForSave.missionList[id].secretFounded && _secretFoundedDuringThisLevel)
			{
				listOfMissionsForSave.missionList[id].secretFounded = _secretFoundedDuringThisLevel;
				playerInformation.AddOneGoldSkull();
			}

			break;
			
		case 1 :

			if(listOfMissionsForSave.missionList[id].hiddenBestTime <= 0)
			{
				listOfMissionsForSave.missionList[id].hiddenBestTime = missionTimer;
				newBestTime = true;
			} else if(missionTimer < listOfMissionsForSave.missionList[id].hiddenBestTime)
			{
				listOfMissionsForSave.missionList[id].hiddenBestTime = missionTimer;
				newBestTime = true;
			}

			// Types 1 and 2 give their skull on the first completion, with no flag passed in from
			// the caller.
			if(!listOfMissionsForSave.missionList[id].hiddenGoldSkullTaken)
			{
				listOfMissionsForSave.missionList[id].hiddenGoldSkullTaken = true;
				playerInformation.AddOneGoldSkull();
			}
			break;

		case 2 :

			if(listOfMissionsForSave.missionList[id].killBestTime <= 0)
			{
				listOfMissionsForSave.missionList[id].killBestTime = missionTimer;
				newBestTime = true;
			} else if(missionTimer < listOfMissionsForSave.missionList[id].killBestTime)
			{
				listOfMissionsForSave.missionList[id].killBestTime = missionTimer;
				newBestTime = true;
			}
			
			if(!listOfMissionsForSave.missionList[id].killGoldSkullTaken)
			{
				listOfMissionsForSave.missionList[id].killGoldSkullTaken = true;
				playerInformation.AddOneGoldSkull();
			}

			break;
			
		case 5 :
			
			// Type 5 keeps its best time in owMissionsBestTime by id instead of missionList, and
			// gives no skull.
			if(listOfMissionsForSave.owMissionsBestTime[id]  <= 0)
			{
				listOfMissionsForSave.owMissionsBestTime[id] = missionTimer;
				newBestTime = true;
			} else if(missionTimer < listOfMissionsForSave.owMissionsBestTime[id])
			{
				listOfMissionsForSave.owMissionsBestTime[id] = missionTimer;
				newBestTime = true;
			}
			
			break;
		}
	}

	public bool[] GetActualMissionRewardsTaken ()
	{
		// Three entries, without the secret flag, unlike the four returned by
		// GetSniperHordeCompleted.
		bool[] storyRewardTaken = new bool[3];

		storyRewardTaken[0] = listOfMissionsForSave.missionList[id].storyGoldSkullTaken;
		storyRewardTaken[1] = listOfMissionsForSave.missionList[id].storyRewardTaken_Hidden;
		storyRewardTaken[2] = listOfMissionsForSave.missionList[id].storyRewardTaken_Kill;
		
		return storyRewardTaken;
	}




	public void SetOpenWorldObjectToFind (int _objectKind, int _objectID, Texture _objectTexture, string _objectName, 
	                                      int _addictionalMoney, int _diamonds,
	                                      List<int> _possibleItems, List<Texture> _possibleItemsTextures, List<string> _possibleItemsNames, 
	                                      List<int> _possibleWeapons, List<Texture> _possibleWeaponsTextures, List<string> _possibleWeaponsNames)
	{

		// openWorldObjectMoney takes _addictionalMoney, while _diamonds goes to
		// openWorldObjectDiamonds.
		openWorldObjectKind = _objectKind;
		openWorldObjectID = _objectID;
		openWorldObjectTexture = _objectTexture;
		openWorldObjectName = _objectName;
		openWorldObjectDiamonds = _diamonds;
		openWorldObjectMoney = _addictionalMoney;


		// Fresh lists are built and filled entry by entry, so later Add or Remove calls on the
		// caller's lists do not reach these.
		openWorldPossibleItemsList = new List<int>();
		openWorldPossibleWeaponsList = new List<int>();

		openWorldPossibleItemsTextureList = new List<Texture>();
		openWorldPossibleWeaponsTextureList = new List<Texture>();

		openWorldPossibleItemsNameList = new List<string>();
		openWorldPossibleWeaponsNameList = new List<string>();


		// The texture and name lists must be at least as long as their id list, or indexing
		// throws; extra entries are ignored.
		for(int i = 0; i < _possibleItems.Count; i++)
		{
			openWorldPossibleItemsList.Add(_possibleItems[i]);
			
			openWorldPossibleItemsTextureList.Add(_possibleItemsTextures[i]);

			openWorldPossibleItemsNameList.Add(_possibleItemsNames[i]);
		}

		
		for(int i = 0; i < _possibleWeapons.Count; i++)
		{
			openWorldPossibleWeaponsList.Add(_possibleWeapons[i]);
			
			openWorldPossibleWeaponsTextureList.Add(_possibleWeaponsTextures[i]);
			
			openWorldPossibleWeaponsNameList.Add(_possibleWeaponsNames[i]);
		}
		
		
	}



	public void CreateNewObjectForOpenWorld (LevelLogicManager _levelLogicManager)
	{
		// Reseeds Unity's shared generator from Environment.TickCount (milliseconds since system
		// start), which also changes the sequence for every other UnityEngine.Random user.
		UnityEngine.Random.seed = System.Environment.TickCount;

		// Clears the previous result before rolling; openWorldObjectMoney is not reset here and
		// keeps its earlier value.
		openWorldObjectKind = -1;
		openWorldObjectID = -1;
		openWorldObjectTexture = null;
		openWorldObjectName = string.Empty;
		openWorldObjectDiamonds = 0;

		LevelLogicManager _lvlLogicManager = _levelLogicManager;





		// Range(0, 100) yields 0 to 99: values 0 to 70 (71 of 100) give diamonds and 71 to 99 (29
		// of 100) give an item.
		int sliceNumber_01 = UnityEngine.Random.Range(0, 100);

		if(sliceNumber_01 < 71)
		{
			openWorldObjectKind = 2;

			// The int overload excludes the max, so min 5 and max 10 yield 5 to 9 diamonds.
			openWorldObjectDiamonds = UnityEngine.Random.Range(_lvlLogicManager.minDiamondsToFind, _lvlLogicManager.maxDiamondsToFind);

			openWorldObjectName = _lvlLogicManager.diamondsPickedObjectName;

			openWorldObjectTexture = Resources.Load("OW_TouchLevel/Icons/FoundDiamondsIcon") as Texture;

		} else {


			openWorldObjectKind = 0;

			// Unity's int Random.Range excludes the max, so Count lets every item be picked;
			// with one item it always picks index 0, and an empty list throws.
			int sliceNumber_02 = UnityEngine.Random.Range(0, openWorldPossibleItemsList.Count);

			openWorldObjectID = openWorldPossibleItemsList[sliceNumber_02];

			openWorldObjectTexture = openWorldPossibleItemsTextureList[sliceNumber_02];

			openWorldObjectName = openWorldPossibleItemsNameList[sliceNumber_02];

		}
		
	}

	public void CreateNewObjectForSniper (LevelLogicManager _levelLogicManager)
	{
		UnityEngine.Random.seed = System.Environment.TickCount;

		openWorldObjectKind = -1;
		openWorldObjectID = -1;
		openWorldObjectTexture = null;
		openWorldObjectName = string.Empty;
		openWorldObjectDiamonds = 0;

		LevelLogicManager _lvlLogicManager = _levelLogicManager;





		// Values 0 to 50 (51 of 100) give money, the rest give an item.
		int sliceNumber_01 = UnityEngine.Random.Range(0, 100);
		
		if(sliceNumber_01 < 51)
		{
			openWorldObjectKind = 3;

			// Excludes the max, so the money amount always stays below maxMoneyToFind.
			openWorldObjectMoney = UnityEngine.Random.Range(_lvlLogicManager.minMoneyToFind, _lvlLogicManager.maxMoneyToFind);

			openWorldObjectName = _lvlLogicManager.moneyPickedObjectName;

			openWorldObjectTexture = Resources.Load("OW_TouchLevel/Icons/FoundMoneyIcon") as Texture;
			
		} else {
			
			
			openWorldObjectKind = 0;

			int sliceNumber_02 = UnityEngine.Random.Range(0, openWorldPossibleItemsList.Count);

			openWorldObjectID = openWorldPossibleItemsList[sliceNumber_02];

			openWorldObjectTexture = openWorldPossibleItemsTextureList[sliceNumber_02];

			openWorldObjectName = openWorldPossibleItemsNameList[sliceNumber_02];

		}
		
	}

	public void CreateNewObjectForReward (LevelLogicManager _levelLogicManager)
	{
		UnityEngine.Random.seed = System.Environment.TickCount;

		openWorldObjectKind = -1;
		openWorldObjectID = -1;
		openWorldObjectTexture = null;
		openWorldObjectName = string.Empty;
		openWorldObjectDiamonds = 0;

		
		LevelLogicManager _lvlLogicManager = _levelLogicManager;
		
		
		
		
		
		// Four bands over 0 to 99: 0 to 40 money (41), 41 to 70 diamonds (30), 71 to 85 item (15),
		// 86 to 99 weapon (14). The < 101 test in the last band always holds.
		int sliceNumber_01 = UnityEngine.Random.Range(0, 100);
		
		if(sliceNumber_01 < 41)
		{
			openWorldObjectKind = 3;

			openWorldObjectMoney = UnityEngine.Random.Range(_lvlLogicManager.minMoneyToFind, _lvlLogicManager.maxMoneyToFind);

			openWorldObjectName = _lvlLogicManager.moneyPickedObjectName;

			openWorldObjectTexture = Resources.Load("OW_TouchLevel/Icons/FoundMoneyIcon") as Texture;
			
		} else if(sliceNumber_01 > 40 && sliceNumber_01 < 71){
			
			openWorldObjectKind = 2;
			
			openWorldObjectDiamonds = UnityEngine.Random.Range(_lvlLogicManager.minDiamondsToFind, _lvlLogicManager.maxDiamondsToFind);
			
			openWorldObjectName = _lvlLogicManager.diamondsPickedObjectName;
			
			openWorldObjectTexture = Resources.Load("OW_TouchLevel/Icons/FoundDiamondsIcon") as Texture;
			
		} else if(sliceNumber_01 > 70 && sliceNumber_01 < 86){
			
			
			openWorldObjectKind = 0;
			
			int sliceNumber_02 = UnityEngine.Random.Range(0, openWorldPossibleItemsList.Count);
			
			openWorldObjectID = openWorldPossibleItemsList[sliceNumber_02];
			
			openWorldObjectTexture = openWorldPossibleItemsTextureList[sliceNumber_02];
			
			openWorldObjectName = openWorldPossibleItemsNameList[sliceNumber_02];

		} else if(sliceNumber_01 > 85 && sliceNumber_01 < 101){
			

			// With no weapon candidates, the roll falls to the money, diamond and item re-roll in
			// the else branch.
			if(openWorldPossibleWeaponsList.Count > 0)
			{
				openWorldObjectKind = 1;
				
				int sliceNumber_02 = UnityEngine.Random.Range(0, openWorldPossibleWeaponsList.Count);

				// Weapon ids index PartsNedeedOfWeapons and PartsOfWeapons directly. The random
				// weapon is kept only if it still needs parts; for example, needed 5 and owned 3
				// keeps it, while needed 5 and owned 5 goes to the scan below.
				if(partsNeededSaveState.PartsNedeedOfWeapons[openWorldPossibleWeaponsList[sliceNumber_02]] > partsNeededSaveState.PartsOfWeapons[openWorldPossibleWeaponsList[sliceNumber_02]])
				{
					openWorldObjectID = openWorldPossibleWeaponsList[sliceNumber_02];
					
					openWorldObjectTexture = openWorldPossibleWeaponsTextureList[sliceNumber_02];
					
					openWorldObjectName = openWorldPossibleWeaponsNameList[sliceNumber_02];



				} else {

					bool weaponFounded = false;

					// Falls back to scanning every weapon still short of parts; the last match
					// wins.
					for(int i = 0; i < partsNeededSaveState.PartsNedeedOfWeapons.Length; i++)
					{
						if(partsNeededSaveState.PartsOfWeapons[i] < partsNeededSaveState.PartsNedeedOfWeapons[i])
						{
							for(int y = 0; y < openWorldPossibleWeaponsList.Count; y++)
							{
								if(openWorldPossibleWeaponsList[y] == i)
								{
									weaponFounded = true;

									openWorldObjectID = openWorldPossibleWeaponsList[y];
									
									openWorldObjectTexture = openWorldPossibleWeaponsTextureList[y];
									
									openWorldObjectName = openWorldPossibleWeaponsNameList[y];
								}
							}
						}
					}

					// When no candidate still needs parts, kind 1 is overwritten by a fresh roll:
					// 0 to 30 money (31), 31 to 75 diamonds (45), 76 to 99 item (24).
					if(!weaponFounded)
					{
						sliceNumber_01 = UnityEngine.Random.Range(0, 100);
						
						if(sliceNumber_01 < 31)
						{
							openWorldObjectKind = 3;
							
							openWorldObjectMoney = UnityEngine.Random.Range(_lvlLogicManager.minMoneyToFind, _lvlLogicManager.maxMoneyToFind);
							
							openWorldObjectName = _lvlLogicManager.moneyPickedObjectName;
							
							openWorldObjectTexture = Resources.Load("OW_TouchLevel/Icons/FoundMoneyIcon") as Texture;
							
						} else if(sliceNumber_01 > 30 && sliceNumber_01 < 76){
							
							openWorldObjectKind = 2;
							
							openWorldObjectDiamonds = UnityEngine.Random.Range(_lvlLogicManager.minDiamondsToFind, _lvlLogicManager.maxDiamondsToFind);
							
							openWorldObjectName = _lvlLogicManager.diamondsPickedObjectName;
							
							openWorldObjectTexture = Resources.Load("OW_TouchLevel/Icons/FoundDiamondsIcon") as Texture;
							
						} else if(sliceNumber_01 > 75 && sliceNumber_01 < 101){
							
							
							openWorldObjectKind = 0;
							
							sliceNumber_02 = UnityEngine.Random.Range(0, openWorldPossibleItemsList.Count);
							
							openWorldObjectID = openWorldPossibleItemsList[sliceNumber_02];
							
							openWorldObjectTexture = openWorldPossibleItemsTextureList[sliceNumber_02];
							
							openWorldObjectName = openWorldPossibleItemsNameList[sliceNumber_02];
							
						}
					}
				}
				
			} else {

				// Same re-roll bands as the no-weapon-found case: 31 money, 45 diamonds, 24 item
				// out of 100.
				sliceNumber_01 = UnityEngine.Random.Range(0, 100);
				
				if(sliceNumber_01 < 31)
				{
					openWorldObjectKind = 3;
					
					openWorldObjectMoney = UnityEngine.Random.Range(_lvlLogicManager.minMoneyToFind, _lvlLogicManager.maxMoneyToFind);
					
					openWorldObjectName = _lvlLogicManager.moneyPickedObjectName;
					
					openWorldObjectTexture = Resources.Load("OW_TouchLevel/Icons/FoundMoneyIcon") as Texture;
					
				} else if(sliceNumber_01 > 30 && sliceNumber_01 < 76){
					
					openWorldObjectKind = 2;
					
					openWorldObjectDiamonds = UnityEngine.Random.Range(_lvlLogicManager.minDiamondsToFind, _lvlLogicManager.maxDiamondsToFind);
					
					openWorldObjectName = _lvlLogicManager.diamondsPickedObjectName;
					
					openWorldObjectTexture = Resources.Load("OW_TouchLevel/Icons/FoundDiamondsIcon") as Texture;
					
				} else if(sliceNumber_01 > 75 && sliceNumber_01 < 101){
					
					
					openWorldObjectKind = 0;
					
					int sliceNumber_02 = UnityEngine.Random.Range(0, openWorldPossibleItemsList.Count-1);
					
					openWorldObjectID = openWorldPossibleItemsList[sliceNumber_02];
					
					openWorldObjectTexture = openWorldPossibleItemsTextureList[sliceNumber_02];
					
					openWorldObjectName = openWorldPossibleItemsNameList[sliceNumber_02];
					
				}
			}

		}
		
	}

	public void CreateNewWeaponPartOrItemReward (LevelLogicManager _levelLogicManager)
	{
		UnityEngine.Random.seed = System.Environment.TickCount;



		openWorldObjectKind = -1;
		openWorldObjectID = -1;
		openWorldObjectTexture = null;
		openWorldObjectName = string.Empty;
		openWorldObjectDiamonds = 0;
		

		
		LevelLogicManager _lvlLogicManager = _levelLogicManager;
		
		// Gives only a weapon or an item, never money or diamonds: a random weapon that still
		// needs parts is taken first, then any candidate found by the scan, and an item last.
		if(openWorldPossibleWeaponsList.Count > 0)
		{
			openWorldObjectKind = 1;
			
			int sliceNumber_02 = UnityEngine.Random.Range(0, openWorldPossibleWeaponsList.Count);
			
			if(partsNeededSaveState.PartsNedeedOfWeapons[openWorldPossibleWeaponsList[sliceNumber_02]] > partsNeededSaveState.PartsOfWeapons[openWorldPossibleWeaponsList[sliceNumber_02]])
			{
				openWorldObjectID = openWorldPossibleWeaponsList[sliceNumber_02];
				
				openWorldObjectTexture = openWorldPossibleWeaponsTextureList[sliceNumber_02];
				
				openWorldObjectName = openWorldPossibleWeaponsNameList[sliceNumber_02];
				

				
			} else {
			
				bool weaponFounded = false;
				
				// Scans every weapon id still short of parts and keeps the last one that is also
				// in the candidate list.
				for(int i = 0; i < partsNeededSaveState.PartsNedeedOfWeapons.Length; i++)
				{
					if(partsNeededSaveState.PartsOfWeapons[i] < partsNeededSaveState.PartsNedeedOfWeapons[i])
					{
						for(int y = 0; y < openWorldPossibleWeaponsList.Count; y++)
						{
							if(openWorldPossibleWeaponsList[y] == i)
							{
								weaponFounded = true;
								
								openWorldObjectID = openWorldPossibleWeaponsList[y];
								
								openWorldObjectTexture = openWorldPossibleWeaponsTextureList[y];
								
								openWorldObjectName = openWorldPossibleWeaponsNameList[y];
							}
						}
					}
				}
				
				if(!weaponFounded)
				{
					// Kind goes back from 1 to 0 because the result now comes from the item lists.
					openWorldObjectKind = 0;

					sliceNumber_02 = UnityEngine.Random.Range(0, openWorldPossibleItemsList.Count-1);
					
					openWorldObjectID = openWorldPossibleItemsList[sliceNumber_02];
					
					openWorldObjectTexture = openWorldPossibleItemsTextureList[sliceNumber_02];
					
					openWorldObjectName = openWorldPossibleItemsNameList[sliceNumber_02];
				}
			}

		} else {
			
			
			openWorldObjectKind = 0;
			
			int sliceNumber_02 = UnityEngine.Random.Range(0, openWorldPossibleItemsList.Count-1);
			
			openWorldObjectID = openWorldPossibleItemsList[sliceNumber_02];
			
			openWorldObjectTexture = openWorldPossibleItemsTextureList[sliceNumber_02];
			
			openWorldObjectName = openWorldPossibleItemsNameList[sliceNumber_02];
			
		}
		
	}

	public void CreateNewItemReward (LevelLogicManager _levelLogicManager)
	{
		UnityEngine.Random.seed = System.Environment.TickCount;
		
		
		
		openWorldObjectKind = -1;
		openWorldObjectID = -1;
		openWorldObjectTexture = null;
		openWorldObjectName = string.Empty;
		openWorldObjectDiamonds = 0;
		
		
		
		LevelLogicManager _lvlLogicManager = _levelLogicManager;

		openWorldObjectKind = 0;
		
		// Always an item: with three candidates, Range(0, 3) picks index 0, 1 or 2, and an empty
		// list throws on the next line.
		int sliceNumber_02 = UnityEngine.Random.Range(0, openWorldPossibleItemsList.Count);
		
		openWorldObjectID = openWorldPossibleItemsList[sliceNumber_02];
		
		openWorldObjectTexture = openWorldPossibleItemsTextureList[sliceNumber_02];
		
		openWorldObjectName = openWorldPossibleItemsNameList[sliceNumber_02];
		
	}



	public void ResetOpenWorldVariables ()
	{
		// Clears the result and replaces every candidate list with an empty one; later item draws
		// then index an empty list until SetOpenWorldObjectToFind fills them again.
		openWorldObjectKind = -1;
		openWorldObjectID = -1;
		openWorldObjectTexture = null;
		openWorldObjectName = string.Empty;
		openWorldObjectDiamonds = 0;
		
		
		openWorldPossibleItemsList = new List<int>();
		openWorldPossibleWeaponsList = new List<int>();
		
		openWorldPossibleItemsTextureList = new List<Texture>();
		openWorldPossibleWeaponsTextureList = new List<Texture>();
		
		openWorldPossibleItemsNameList = new List<string>();
		openWorldPossibleWeaponsNameList = new List<string>();
	}




	public void ResetForLevelRestart ()
	{
		newBestTime = false;
		// Reloads the secret flag from the save, so a restart begins with the stored state and not
		// one found during the abandoned run.
		secretFounded = listOfMissionsForSave.missionList[id].secretFounded;
	}


	public void SetLoadingTexture (Texture _texture)
	{
		actualLoadingTexture = _texture;
	}

	public Texture GetLoadingTexture ()
	{
		// Returns the texture given to SetLoadingTexture, or null if none was set.
		if(actualLoadingTexture != null)
		{
			return actualLoadingTexture;
		} else {
			return null;
		}
	}

}

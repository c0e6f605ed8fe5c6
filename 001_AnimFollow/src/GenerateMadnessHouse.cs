/*
 * Builds a randomized chain of room prefabs loaded from Resources: a starting room, middle rooms
 * that avoid repeating the previous layout, and one ending room. Every room is then snapped onto a
 * generator point of the room before it, and that point is flagged as used. All rooms get random
 * hide places, but only the first two stay active and feed the enemy spawn list.
 * PlayerIsInThisRoom later shows the player's room and its neighbours and asks
 * MadnessHouseTripController to spawn patients.
 */
using UnityEngine;
using System.Collections.Generic;

public class GenerateMadnessHouse : MonoBehaviour {
	
	public bool generateMadnessHouse;
	/// <summary>
	/// Rooms in chain order; PlayerIsInThisRoom treats its argument as an index into this list.
	/// </summary>
	public List<GeneratedRoomClass> generatedRoomList = new List<GeneratedRoomClass>();
	public Vector3 spaceStartingPoint;
	
	public int middleRoomsNumber;
	
	public int endingRoomsNumber;

	public List<int> middleRoomIdList = new List<int>();

	/// <summary>
	/// Enemy spawn points of the currently active rooms, rebuilt by SetRoomVisibility and
	/// PlayerIsInThisRoom.
	/// </summary>
	public List<Transform> enemySpawnPointList = new List<Transform>();
	
	public int hidePlaceNumber;

	public List<Transform> hidePlaceSpawnPointList = new List<Transform>();

	public int minRoomCount;
	public int maxRoomCount;
	public int roomCounter;
	public int roomCount;
	private Transform lastAttachPoint;
	public bool roomsIsColliding;
	
	private LevelLogicManager levelLogicManager;
	
	void Awake () {
		// Outside the title and main screens the manager is looked up; on those screens it stays
		// null, and the Unity truthiness check below skips generation.
		if(Application.loadedLevelName != "TitleScreen" && Application.loadedLevelName != "MainScreen")
		{	
			levelLogicManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelLogicManager>();
		}
		
		// Generation runs in Awake, before any Start in the scene, and is skipped for open-world
		// and sniper levels.
		if(levelLogicManager && !levelLogicManager.openWorldLevel && !levelLogicManager.isSniperLevel){
			if(generateMadnessHouse)
			{
				GenerateRooms();
			}
		}
	}
	
	void GenerateRooms()
	{
		//Generate Rooms
		if(generateMadnessHouse)
		{	
			// The int overload excludes the maximum, so min 5 and max 8 yields 5, 6 or 7 rooms in
			// total.
			roomCount = Random.Range(minRoomCount,maxRoomCount);
			
			//put starting room
			GameObject startingRoom = Instantiate(Resources.Load("MadnessHouseResources/MadnessRooms/MadnessStartingPoint") as GameObject, spaceStartingPoint, Quaternion.identity) as GameObject;
			startingRoom.gameObject.name = "0";
			GeneratedRoomClass newRoom = new GeneratedRoomClass(startingRoom, startingRoom.transform.SearchInAllFirstChildren("GeneratorCube"), startingRoom.transform.SearchInChildren("SpawnPoints"));
			generatedRoomList.Add (newRoom);
			// roomCounter continues from its current value; when it starts at zero it reaches
			// roomCount - 1 after the middle loop, which lets the ending room in.
			roomCounter++;
			
			//put middle rooms
			for(int i = 1; i < roomCount - 1; i++)
			{
				// The loop makes roomCount - 2 middle rooms (4 for roomCount 6), with ids from 0
				// to middleRoomsNumber - 1.
				int _middleRoomId = Random.Range(0, middleRoomsNumber);
				// A repeated id is moved. A repeated 0 is redrawn from 1 to n-2, a repeated n-1 is
				// redrawn from 1 to n-3, and any other id becomes id+1; with n 5, a repeated 2
				// becomes 3.
				if(middleRoomIdList.Count > 0 && _middleRoomId == middleRoomIdList[middleRoomIdList.Count - 1])
				{
					if(_middleRoomId == 0)
					{
						_middleRoomId = Random.Range(1, middleRoomsNumber - 1);
					}else if(_middleRoomId == middleRoomsNumber - 1)
					{
						_middleRoomId = Random.Range(1, middleRoomsNumber - 2);
					}else{
						_middleRoomId = _middleRoomId + 1;
					}
				}
				// Each room spawns at spaceStartingPoint, and ComposeRooms moves it into place
				// afterwards.
				GameObject middleRoom = Instantiate(Resources.Load("MadnessHouseResources/MadnessRooms/MiddleRoom_"+_middleRoomId) as GameObject, spaceStartingPoint, Quaternion.identity) as GameObject;
				middleRoom.gameObject.name = i.ToString();
				GeneratedRoomClass newMiddleRoom = new GeneratedRoomClass(middleRoom, middleRoom.transform.SearchInAllFirstChildren("GeneratorCube"),  middleRoom.transform.SearchInChildren("SpawnPoints"));
				generatedRoomList.Add(newMiddleRoom);
				roomCounter++;
				middleRoomIdList.Add(_middleRoomId);
			}
			
			//put ending room
			if(roomCounter == roomCount - 1)
			{
				int endingRoomId = Random.Range(0, endingRoomsNumber);
				GameObject endingRoom = Instantiate(Resources.Load("MadnessHouseResources/MadnessRooms/EndingRoom_"+endingRoomId) as GameObject, spaceStartingPoint, Quaternion.identity) as GameObject;
				endingRoom.gameObject.name = roomCounter.ToString();
				GeneratedRoomClass newEndingRoom = new GeneratedRoomClass(endingRoom, endingRoom.transform.SearchInAllFirstChildren("GeneratorCube"), endingRoom.transform.SearchInChildren("SpawnPoints"));
				generatedRoomList.Add(newEndingRoom);
				roomCounter++;
			}
			// ComposeRooms reads the second-to-last entry, so it needs at least two rooms in the
			// list.
			ComposeRooms();
		}
	}
	
	void ComposeRooms()
	{
		if(generateMadnessHouse)
		{
			//put the rooms in order
			for(int i = 1; i < generatedRoomList.Count - 1; i++)
	        {	
				// With several generator points, one is drawn at random from indexes 0 to Count-2,
				// because the int upper bound is exclusive.
				if(generatedRoomList[i - 1].thisRoomGenerators.Count > 1)
				{
					int generatorRandomId = Random.Range(0, generatedRoomList[i - 1].thisRoomGenerators.Count - 1);
					
					// The room's root takes the generator's world position and rotation, so its
					// pivot sits on that attachment point.
					generatedRoomList[i].thisRoomFather.transform.position = generatedRoomList[i - 1].thisRoomGenerators[generatorRandomId].position;
					generatedRoomList[i].thisRoomFather.transform.rotation = generatedRoomList[i - 1].thisRoomGenerators[generatorRandomId].rotation;
					
					// Flagging the generator lets DoorOpenerManager unlock the door whose trigger
					// this generator cube touches.
					generatedRoomList[i - 1].thisRoomGenerators[generatorRandomId].gameObject.GetComponent<MadnessGeneratorProperty>().HasGenerated(true);
					
				}else{
					generatedRoomList[i].thisRoomFather.transform.position = generatedRoomList[i - 1].thisRoomGenerators[0].position;
					generatedRoomList[i].thisRoomFather.transform.rotation = generatedRoomList[i - 1].thisRoomGenerators[0].rotation;
					
					generatedRoomList[i - 1].thisRoomGenerators[0].gameObject.GetComponent<MadnessGeneratorProperty>().HasGenerated(true);
					
				}
				
	        }
	        //put last room in place
			int _generatorRandomId = Random.Range(0, generatedRoomList[generatedRoomList.Count - 2].thisRoomGenerators.Count - 1);
			// The last room is always placed through a random draw; when the previous room has one
			// generator, Range(0, 0) returns 0.
			generatedRoomList[generatedRoomList.Count - 1].thisRoomFather.transform.position = generatedRoomList[generatedRoomList.Count - 2].thisRoomGenerators[_generatorRandomId].position;
			generatedRoomList[generatedRoomList.Count - 1].thisRoomFather.transform.rotation = generatedRoomList[generatedRoomList.Count - 2].thisRoomGenerators[_generatorRandomId].rotation;
			generatedRoomList[generatedRoomList.Count - 2].thisRoomGenerators[_generatorRandomId].GetComponent<MadnessGeneratorProperty>().HasGenerated(true);
			
			//Do the rooms visible or hided
			SetRoomVisibility();
		}
	}
	
	private void SetRoomVisibility ()
	{
		// Both lists are cleared first, so they hold only this pass's entries.
		enemySpawnPointList.Clear();
		hidePlaceSpawnPointList.Clear();
		for(int i = 0; i < generatedRoomList.Count; i++)
		{
			// Indexes 0 and 1, the starting room and the first room attached to it, take the else
			// branch.
			if(i != 0 && i != 1)
			{
				//Populate the room with hide place
				List<Transform> tmpHidePlaceSpawnPoints = new List<Transform>();
                if(generatedRoomList[i].thisSpawnPointContainer != null)
				{
					tmpHidePlaceSpawnPoints = generatedRoomList[i].thisSpawnPointContainer.SearchInAllFirstChildren("MadnessHidePlaceSpawnPoint");
				}
					
				for(int j = 0; j < tmpHidePlaceSpawnPoints.Count; j++)
				{
					// Range(0, 101) yields 0 to 100 and values 41 to 100 pass, so each point gets
					// a hide place about 59% of the time (60 of 101).
					int randomChange = Random.Range(0,101);
					if(randomChange > 40)
					{
						// Prefab suffixes run from 1 to hidePlaceNumber because the int upper
						// bound is exclusive.
						GameObject myHidePlace = Instantiate(Resources.Load("MadnessHouseResources/MadnessHidePlace/MadnessHidePlace_"+Random.Range(1, hidePlaceNumber + 1)) as GameObject, tmpHidePlaceSpawnPoints[j].position, tmpHidePlaceSpawnPoints[j].rotation) as GameObject;
						// Parenting to the room's spawn container makes the hide place show and
						// hide with its room.
						myHidePlace.transform.parent = generatedRoomList[i].thisSpawnPointContainer;
					}
				}
				
				// Hidden rooms keep their hide places until PlayerIsInThisRoom re-enables them.
				generatedRoomList[i].thisRoomFather.SetActive(false);
				
			}else{
				
				//Take the EnemyPawnSpawnPoints the rooms
				List<Transform> tmpSpawnPoints = new List<Transform>();
                if(generatedRoomList[i].thisSpawnPointContainer != null)
				{
					tmpSpawnPoints = generatedRoomList[i].thisSpawnPointContainer.SearchInAllFirstChildren("MadnessEnemySpawnPoint");
				}
					
				for(int j = 0; j < tmpSpawnPoints.Count; j++)
				{
					enemySpawnPointList.Add(tmpSpawnPoints[j]);
				}
				
				//Populate the room with hide place
				List<Transform> tmpHidePlaceSpawnPoints = new List<Transform>();
                if(generatedRoomList[i].thisSpawnPointContainer != null)
				{
					tmpHidePlaceSpawnPoints = generatedRoomList[i].thisSpawnPointContainer.SearchInAllFirstChildren("MadnessHidePlaceSpawnPoint");
				}
					
				for(int j = 0; j < tmpHidePlaceSpawnPoints.Count; j++)
				{
					int randomChange = Random.Range(0,101);
					if(randomChange > 40)
					{
						GameObject myHidePlace = Instantiate(Resources.Load("MadnessHouseResources/MadnessHidePlace/MadnessHidePlace_"+Random.Range(1, hidePlaceNumber + 1)) as GameObject, tmpHidePlaceSpawnPoints[j].position, tmpHidePlaceSpawnPoints[j].rotation) as GameObject;
						myHidePlace.transform.parent = generatedRoomList[i].thisSpawnPointContainer;
					}
				}
				
					generatedRoomList[i].thisRoomFather.SetActive(true);				
			}
		}
	}
	
	/// <summary>
	/// Keeps only the player's room and its immediate neighbours in the chain active, rebuilds
	/// the enemy spawn list from those rooms alone and sends patients to it.
	/// </summary>
	public void PlayerIsInThisRoom(int _playerRoom)
	{
		enemySpawnPointList.Clear();
		for(int i = 0; i < generatedRoomList.Count; i++)
		{
			// Rooms whose index is within one of the player's stay active; with _playerRoom 3,
			// rooms 2, 3 and 4 are shown and all others are hidden.
			if(_playerRoom != i - 1 && _playerRoom != i && _playerRoom != i + 1)
			{
				generatedRoomList[i].thisRoomFather.SetActive(false);
			}else{
				generatedRoomList[i].thisRoomFather.SetActive(true);
						
				List<Transform> tmpSpawnPoints = new List<Transform>();
                if(generatedRoomList[i].thisSpawnPointContainer != null)
				{
					tmpSpawnPoints = generatedRoomList[i].thisSpawnPointContainer.SearchInAllFirstChildren("MadnessEnemySpawnPoint");
				}
					
				for(int j = 0; j < tmpSpawnPoints.Count; j++)
				{
					enemySpawnPointList.Add(tmpSpawnPoints[j]);
				}
			}
		}
		// SpawnPatients is called only after the spawn list has been rebuilt for the active rooms.
		GetComponent<MadnessHouseTripController>().SpawnPatients();
	}
	
	/// <summary>
	/// Restores a view with only the starting room active; room 1 is hidden too, and the spawn list
	/// is left untouched.
	/// </summary>
	public void ResetMadnessHouseVisibility()
	{
		for(int i = 0; i < generatedRoomList.Count; i++)
		{
			if(i == 0)
			{
				generatedRoomList[i].thisRoomFather.SetActive(true);	
			}else{
				generatedRoomList[i].thisRoomFather.SetActive(false);
			}
		}
	}
	
	private void AddHidePlaceToTheRooms()
	{
		//Populate the room with hide place
		
		for(int j = 0; j < hidePlaceSpawnPointList.Count; j++)
		{
			// Uses the same roughly 59% chance over hidePlaceSpawnPointList, but the spawned hide
			// places are not parented to any room.
			int randomChange = Random.Range(0,101);
			if(randomChange > 40)
			{
				GameObject myHidePlace = Instantiate(Resources.Load("MadnessHouseResources/MadnessHidePlace/MadnessHidePlace_"+Random.Range(1, hidePlaceNumber + 1)) as GameObject, hidePlaceSpawnPointList[j].position, hidePlaceSpawnPointList[j].rotation) as GameObject;
			}
		}
	}
}

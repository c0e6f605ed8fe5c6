/*
 * Builds a randomized chain of rooms from prefabs assigned in the inspector: one starting room,
 * middle rooms that avoid repeating the previous pick, and an ending room. Each room is snapped
 * onto a generator point of the room before it, and that point is flagged as used. Every room gets
 * random hide places, and only the first two stay active and supply enemy spawn points.
 * PlayerIsInThisRoom later shows the player's room and its neighbours and may drop one brain piece
 * at a neighbouring spawn point.
 */
using UnityEngine;
using System.Collections.Generic;

public class GenerateMadnessHouseInstantiation : MonoBehaviour {
	
	public bool generateMadnessHouse;
	/// <summary>
	/// Rooms in chain order; PlayerIsInThisRoom treats its argument as an index into this list.
	/// </summary>
	public List<GeneratedRoomClass> generatedRoomList = new List<GeneratedRoomClass>();
	public Vector3 spaceStartingPoint;
	
	public GameObject startingRoom;
	
	public GameObject[] middleRooms = new GameObject[0];
	public GameObject[] endingRooms = new GameObject[0];

	public List<int> middleRoomIdList = new List<int>();

	public List<Transform> enemySpawnPointList = new List<Transform>();
	
	public GameObject[] hidePlace_GO = new GameObject[0];

	public List<Transform> hidePlaceSpawnPointList = new List<Transform>();

	public int minRoomCount;
	public int maxRoomCount;
	public int roomCounter;
	public int roomCount;
	private Transform lastAttachPoint;
	public bool roomsIsColliding;
	
	private LevelLogicManager levelLogicManager;

	public GameObject brainPiece_GO;
	private GameObject instantiatedBrainPiece;
	/// <summary>
	/// Reset to true on every PlayerIsInThisRoom call and cleared once a piece is placed, so each
	/// call places at most one.
	/// </summary>
	private bool generateBrainPiece = true;
	
	void Awake () {
		// The manager is only looked up outside the title and main screens; elsewhere it stays
		// null and generation is skipped.
		if(Application.loadedLevelName != "TitleScreen" && Application.loadedLevelName != "MainScreen")
		{	
			levelLogicManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelLogicManager>();
		}
		
		// Runs in Awake, ahead of any Start in the scene, and never for open-world or sniper
		// levels.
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
			// The maximum is exclusive, so min 4 and max 7 gives 4, 5 or 6 rooms.
			roomCount = Random.Range(minRoomCount,maxRoomCount);
			
			//put starting room
			GameObject _startingRoom = Instantiate(startingRoom, spaceStartingPoint, Quaternion.identity) as GameObject;
			_startingRoom.gameObject.name = "0";
			GeneratedRoomClass newRoom = new GeneratedRoomClass(_startingRoom, _startingRoom.transform.SearchInAllFirstChildren("GeneratorCube"), _startingRoom.transform.SearchInChildren("SpawnPoints"));
			generatedRoomList.Add (newRoom);
			// Starting from zero, roomCounter reaches roomCount - 1 after the middle loop, which
			// is the condition for adding the ending room.
			roomCounter++;
			
			//put middle rooms
			for(int i = 1; i < roomCount - 1; i++)
			{
				// Picks an index from 0 to Length-2; with five prefabs the first pick is 0 to 3.
				int _middleRoomId = Random.Range(0, middleRooms.Length - 1);
				// A pick equal to the previous middle room is moved: 0 is redrawn from 1 to
				// Length-2, and other ids become id+1, so a repeated 1 becomes 2.
				if(middleRoomIdList.Count > 0 && _middleRoomId == middleRoomIdList[middleRoomIdList.Count - 1])
				{
					if(_middleRoomId == 0)
					{
						_middleRoomId = Random.Range(1, middleRooms.Length - 1);
					}else if(_middleRoomId == middleRooms.Length - 1)
					{
						_middleRoomId = Random.Range(1, middleRooms.Length - 2);
					}else{
						_middleRoomId = _middleRoomId + 1;
					}
				}
				// Every room spawns at spaceStartingPoint and is moved later by ComposeRooms.
				GameObject middleRoom = Instantiate(middleRooms[_middleRoomId], spaceStartingPoint, Quaternion.identity) as GameObject;
				middleRoom.gameObject.name = i.ToString();
				GeneratedRoomClass newMiddleRoom = new GeneratedRoomClass(middleRoom, middleRoom.transform.SearchInAllFirstChildren("GeneratorCube"),  middleRoom.transform.SearchInChildren("SpawnPoints"));
				generatedRoomList.Add(newMiddleRoom);
				roomCounter++;
				middleRoomIdList.Add(_middleRoomId);
			}
			
			//put ending room
			if(roomCounter == roomCount - 1)
			{
				// Draws from 0 to Length-2; with a single ending prefab, Range(0, 0) returns 0.
				int endingRoomId = Random.Range(0, endingRooms.Length - 1);
				GameObject endingRoom = Instantiate(endingRooms[endingRoomId], spaceStartingPoint, Quaternion.identity) as GameObject;
				endingRoom.gameObject.name = roomCounter.ToString();
				GeneratedRoomClass newEndingRoom = new GeneratedRoomClass(endingRoom, endingRoom.transform.SearchInAllFirstChildren("GeneratorCube"), endingRoom.transform.SearchInChildren("SpawnPoints"));
				generatedRoomList.Add(newEndingRoom);
				roomCounter++;
			}
			// ComposeRooms reads the second-to-last room, so the list must hold at least two
			// rooms.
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
				if(generatedRoomList[i - 1].thisRoomGenerators.Count > 1)
				{
					// Generator indexes 0 to Count-2 can be drawn because the int upper bound is
					// exclusive.
					int generatorRandomId = Random.Range(0, generatedRoomList[i - 1].thisRoomGenerators.Count - 1);
					
					// Copying the generator's world position and rotation puts the new room's
					// pivot on that attachment point.
					generatedRoomList[i].thisRoomFather.transform.position = generatedRoomList[i - 1].thisRoomGenerators[generatorRandomId].position;
					generatedRoomList[i].thisRoomFather.transform.rotation = generatedRoomList[i - 1].thisRoomGenerators[generatorRandomId].rotation;
					
					// A DoorOpenerManager that later touches this generator cube reads the flag to
					// unlock its door.
					generatedRoomList[i - 1].thisRoomGenerators[generatorRandomId].gameObject.GetComponent<MadnessGeneratorProperty>().HasGenerated(true);
					
				}else{
					generatedRoomList[i].thisRoomFather.transform.position = generatedRoomList[i - 1].thisRoomGenerators[0].position;
					generatedRoomList[i].thisRoomFather.transform.rotation = generatedRoomList[i - 1].thisRoomGenerators[0].rotation;
					
					generatedRoomList[i - 1].thisRoomGenerators[0].gameObject.GetComponent<MadnessGeneratorProperty>().HasGenerated(true);
					
				}
				
	        }
	        //put last room in place
			int _generatorRandomId = Random.Range(0, generatedRoomList[generatedRoomList.Count - 2].thisRoomGenerators.Count - 1);
			// The final room always uses a random generator of the room before it, even when that
			// room has only one.
			generatedRoomList[generatedRoomList.Count - 1].thisRoomFather.transform.position = generatedRoomList[generatedRoomList.Count - 2].thisRoomGenerators[_generatorRandomId].position;
			generatedRoomList[generatedRoomList.Count - 1].thisRoomFather.transform.rotation = generatedRoomList[generatedRoomList.Count - 2].thisRoomGenerators[_generatorRandomId].rotation;
			generatedRoomList[generatedRoomList.Count - 2].thisRoomGenerators[_generatorRandomId].GetComponent<MadnessGeneratorProperty>().HasGenerated(true);
			
			//Do the rooms visible or hided
			SetRoomVisibility();
		}
	}
	
	private void SetRoomVisibility ()
	{
		// Cleared first so the lists reflect only this pass.
		enemySpawnPointList.Clear();
		hidePlaceSpawnPointList.Clear();
		for(int i = 0; i < generatedRoomList.Count; i++)
		{
			// The starting room (0) and its first neighbour (1) take the else branch and stay
			// visible.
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
					// Values 41 to 100 of 0 to 100 pass, about 59% per hide-place point.
					int randomChange = Random.Range(0,101);
					if(randomChange > 40)
					{
						// The index is 0 or 1, so hidePlace_GO needs at least two entries.
						GameObject myHidePlace = Instantiate(hidePlace_GO[Random.Range(0,2)], tmpHidePlaceSpawnPoints[j].position, tmpHidePlaceSpawnPoints[j].rotation) as GameObject;
						// Parented to the room's spawn container so it hides and shows with that
						// room.
						myHidePlace.transform.parent = generatedRoomList[i].thisSpawnPointContainer;
					}
				}
				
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
						GameObject myHidePlace = Instantiate(hidePlace_GO[Random.Range(0,2)], tmpHidePlaceSpawnPoints[j].position, tmpHidePlaceSpawnPoints[j].rotation) as GameObject;
						myHidePlace.transform.parent = generatedRoomList[i].thisSpawnPointContainer;
					}
				}
				
					// Rooms 0 and 1 remain active while all later rooms were just deactivated.
					generatedRoomList[i].thisRoomFather.SetActive(true);				
			}
		}
	}
	
	public void PlayerIsInThisRoom(int _playerRoom)
	{
		enemySpawnPointList.Clear();
		generateBrainPiece = true;
		for(int i = 0; i < generatedRoomList.Count; i++)
		{
			// Keeps rooms within one index of the player active; for _playerRoom 2, rooms 1, 2 and
			// 3 stay on.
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
					
					// Only spawn points in neighbouring rooms, not the player's own, can receive
					// the piece; earlier points get the first chance.
					if(generateBrainPiece && _playerRoom != i)
					{
						// Values 61 to 100 pass, 40 of 101 or about 40% per candidate point, until
						// one succeeds.
						int _genBrainPiece = Random.Range(0, 101);
						if(_genBrainPiece > 60)
						{
							if(instantiatedBrainPiece){
								// The old piece is destroyed only when a new one is placed, so a
								// call that places nothing leaves it where it was.
								Destroy(instantiatedBrainPiece);
							}
							// Placed 1.5 units above the spawn point with the spawn point's
							// rotation.
							instantiatedBrainPiece = Instantiate(brainPiece_GO, new Vector3(tmpSpawnPoints[j].position.x,tmpSpawnPoints[j].position.y + 1.5f,tmpSpawnPoints[j].position.z), tmpSpawnPoints[j].rotation) as GameObject;
							generateBrainPiece = false;
						}
					}
						
				}
			}
		}
	}
	
	private void AddHidePlaceToTheRooms()
	{
		//Populate the room with hide place
		
		for(int j = 0; j < hidePlaceSpawnPointList.Count; j++)
		{
			// Same roughly 59% chance per point over hidePlaceSpawnPointList, without parenting
			// the instances.
			int randomChange = Random.Range(0,101);
			if(randomChange > 40)
			{
				GameObject myHidePlace = Instantiate(hidePlace_GO[Random.Range(0,2)], hidePlaceSpawnPointList[j].position, hidePlaceSpawnPointList[j].rotation) as GameObject;
			}
		}
	}
}

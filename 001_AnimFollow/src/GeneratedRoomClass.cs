/*
 * Holds one generated room: its root object, the generator points where the next room attaches,
 * and the container searched for spawn points.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GeneratedRoomClass {

	public GameObject thisRoomFather;
	public List<Transform> thisRoomGenerators = new List<Transform>();
	public Transform thisSpawnPointContainer;

	public GeneratedRoomClass(GameObject _room, List<Transform> _generatorList, Transform _spawnPointContainer)
	{
		thisRoomFather = _room;
		thisRoomGenerators = _generatorList;
		thisSpawnPointContainer = _spawnPointContainer;
	}
}

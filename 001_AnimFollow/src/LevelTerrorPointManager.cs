/*
 * At start, gives each object tagged TerrorPoint a one-in-two chance of spawning a random
 * LevelTerrorObject prefab from Resources at its position and rotation.
 */
using UnityEngine;

public class LevelTerrorPointManager : MonoBehaviour {

	public int terrorObjectsCount;
	private GameObject[] terrorPointList = new GameObject[0];
	
	// Use this for initialization
	void Start () {
		terrorPointList = GameObject.FindGameObjectsWithTag("TerrorPoint");
		
		for(int i = 0; i < terrorPointList.Length; i++)
		{
			int _rndNum = Random.Range(0,2);
			
			if(_rndNum == 0){
				
				// Suffixes run from 0 to terrorObjectsCount - 1.
				int _rndTerrorObj = Random.Range(0, terrorObjectsCount);
				GameObject _newTerrorObj = Instantiate(Resources.Load("LevelTerrorObjects/LevelTerrorObject_"+_rndTerrorObj) as GameObject, terrorPointList[i].transform.position, terrorPointList[i].transform.rotation) as GameObject;
			}
		}
	}
}

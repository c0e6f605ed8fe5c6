using UnityEngine;

public class Sniper_EnemiesWayPoint : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{

	}

	void GetWayPointInfo()
	{

	}
}

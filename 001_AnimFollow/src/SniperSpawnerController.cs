using UnityEngine;

public class SniperSpawnerController : MonoBehaviour 
{

	DonePlayerHealth donePlayerHealth;
	bool spawnerIsEnabled = true;
	// Use this for initialization
	void Start () 
	{
		donePlayerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<DonePlayerHealth>();
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		if(donePlayerHealth.health <= 0 && spawnerIsEnabled)
		{
			// Any component on this GameObject can receive DisableSpawner. The flag limits it to
			// one call once health reaches zero.
			SendMessage("DisableSpawner");

			spawnerIsEnabled = false;
		}
	}
}

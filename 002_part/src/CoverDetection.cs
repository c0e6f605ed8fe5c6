/*
 * Sends PlayerIsCovering to this object's components, with true on entering and false on leaving a
 * trigger tagged "Cover".
 */
using UnityEngine;


[System.Serializable]
public class CoverDetection : MonoBehaviour 
{
	public Animator animator;
	
	public void Start ()
	{
		animator = GetComponent<Animator>();
	}
	
	public void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.tag == "Cover")
			SendMessage("PlayerIsCovering", true);
	}
	
	public void OnTriggerExit (Collider col)
	{
		if(col.gameObject.tag == "Cover")
			SendMessage("PlayerIsCovering", false);
	}
}

/*
 * Holds the player's hidden flag. Setting the flag through PlayerIsHidden also clears the main
 * camera's black screen.
 */
using UnityEngine;

public class HideEscapeController : MonoBehaviour {
	
	public Camera playerMainCamera;
	
	public bool playerIsHidden = false;
	public float hideButtonY = 0f;
	public float hideButtonX = 300f;
	public float hideButtonWidth = 300f;
	public float hideButtonHeight = 150f;
		
	void Start () {
		playerMainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
	}
	
	public void PlayerIsHidden(bool _isHided){
		playerMainCamera.SendMessage("DisableBlackScreen");
		playerIsHidden = _isHided;
	}
}

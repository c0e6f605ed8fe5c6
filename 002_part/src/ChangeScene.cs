/*
 * Keeps the GameObject named PlayerName alive across scene loads, and loads the scene named
 * LevelName whenever T is pressed.
 */
using System;

using UnityScript.Lang;



using Generics = System.Collections.Generic;

using Boo.Lang.Runtime;

using UnityEngine;

[System.Serializable]
[AddComponentMenu("Inventory/Other/ChangeScene")]
public partial class ChangeScene : MonoBehaviour
{
	public string LevelName = "Level02";
	public string PlayerName = "Player";

	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(GameObject.Find(PlayerName));
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.T))
		{
			// GetKeyDown is true only on the frame the key goes down, so holding T starts one
			// load.
			Application.LoadLevel(LevelName);
		}
	}
}

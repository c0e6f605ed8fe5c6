/*
 * Manages save games from LateUpdate and acts only in the MainScreen scene. A delete request
 * removes the saves listed for LevelSerializer.PlayerName and arms noSaveGame. An armed noSaveGame
 * then writes one save named gameName.
 */
using System;
using UnityEngine;

[Serializable()]
public class SaveLoadManager : MonoBehaviour {
	
	public string gameName ;
	public bool enableDelete;
	public bool noSaveGame;
	public bool firstGameStart_LoadSave;
	
	
	
	public SaveLoadManager (){
		
		gameName = "Your Game";
		firstGameStart_LoadSave = true;}
	
	
	public  virtual void  LateUpdate (){
		
		if(Application.loadedLevelName == "MainScreen")
		{
			if(enableDelete == true){
				if(LevelSerializer.SavedGames[LevelSerializer.PlayerName].Count>0)
				{
					for(int i = 0; i < LevelSerializer.SavedGames[LevelSerializer.PlayerName].Count; i++){ 
						LevelSerializer.SavedGames[LevelSerializer.PlayerName][i].Delete();
					}
					enableDelete = false; 
					noSaveGame = true;
				}
				else{
					enableDelete = false;
					noSaveGame = true;
				}

			}else if(noSaveGame == true){
				LevelSerializer.SaveGame(gameName); noSaveGame = false;
				Debug.Log("SAVED GAME");
			}

			if(firstGameStart_LoadSave == true)
				firstGameStart_LoadSave = false;
			
		}
		
		
	}
	
	
	public  virtual void  EnableDeleteSaveGame (){
		
		enableDelete = true;
		
	}
	
	
	
	public	virtual void  Main (){}
}

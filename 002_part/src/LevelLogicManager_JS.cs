using UnityEngine;
using System.Collections;

/// <summary>
/// Interface script on the GameController. It mirrors LevelLogicManager's game mode for the
/// weapon scripts (SetGameMode_JS) and shows the in-game GUI objects listed for the current
/// GUIManagerState, hiding every other listed object. Cinematics, fights, death and the level
/// end hide the whole GUI until the game returns to normal.
/// </summary>
public class LevelLogicManager_JS : MonoBehaviour
{
	public GameLogicMode_JS gameLogicMode;
	public GUIManagerState guiManagerState;

	// GUI objects shown in each state.
	public GameObject[] normalGameGUI = new GameObject[0];
	public GameObject[] shootingEnemyGUI = new GameObject[0];
	public GameObject[] dragBodyGUI = new GameObject[0];
	public GameObject[] hiddenGUI = new GameObject[0];
	public GameObject[] brainVisionGUI = new GameObject[0];
	public GameObject[] sniperGUI = new GameObject[0];

	// Shown for noAmmoAdviceTime seconds when the gun is fired with no ammo.
	public GameObject noAmmoAdvice;
	public float noAmmoAdviceTime = 1.5f;

	private bool allGUIDisabled;
	private bool sniperLevel;
	private bool openWorldLevel;

	void SetGameMode_JS(int _gameMode)
	{
		gameLogicMode = (GameLogicMode_JS)_gameMode;
		SetGUIState(BaseState());
	}

	void DisableAllGUI()
	{
		allGUIDisabled = true;
		ApplyGUIState();
	}

	void DisableAllGUIForCinematic()
	{
		DisableAllGUI();
	}

	void DisableAllGUIForFight()
	{
		DisableAllGUI();
	}

	void DisableGUIForOpenWorld()
	{
		openWorldLevel = true;
		ApplyGUIState();
	}

	void DisableGUIForSniper()
	{
		sniperLevel = true;
		SetGUIState(GUIManagerState.Sniper);
	}

	void ManageGuiForHidedPlayer(bool _enabled)
	{
		SetGUIState(_enabled ? GUIManagerState.Hidden : BaseState());
		SetReleaseButton(_enabled, ReleaseActionsManager.ReleaseActionState.Unhide);
	}

	void ManageGuiForDragBody(bool _enabled)
	{
		SetGUIState(_enabled ? GUIManagerState.DragBody : BaseState());
		SetReleaseButton(_enabled, ReleaseActionsManager.ReleaseActionState.DropDraggedBody);
	}

	void ManageGuiForEnemyBrainVision(bool _enabled)
	{
		SetGUIState(_enabled ? GUIManagerState.BrainVision : BaseState());
		SetReleaseButton(_enabled, ReleaseActionsManager.ReleaseActionState.ExitBrainHost);
	}

	void ManageGuiForShootingEnemies(bool _enabled)
	{
		SetGUIState(_enabled ? GUIManagerState.ShootingEnemy : GUIManagerState.NormalGame);
	}

	void ReturnToNormalGameAfterCinematic()
	{
		SetGUIState(BaseState());
	}

	void ReturnToNormalGameAfterFight()
	{
		SetGUIState(BaseState());
	}

	// After the player comes back to life.
	void CheckAndSetButtons()
	{
		SetGUIState(BaseState());
	}

	void NoRemainingAmmo(int _weaponID)
	{
		if (noAmmoAdvice)
		{
			StopCoroutine("HideNoAmmoAdvice");
			noAmmoAdvice.SetActive(true);
			StartCoroutine("HideNoAmmoAdvice");
		}
	}

	IEnumerator HideNoAmmoAdvice()
	{
		yield return new WaitForSeconds(noAmmoAdviceTime);
		noAmmoAdvice.SetActive(false);
	}

	// The release button leaves the hide place, drops the dragged body or exits the guard's brain;
	// it is shown with that action while the state lasts.
	private void SetReleaseButton(bool _enabled, ReleaseActionsManager.ReleaseActionState _releaseActionState)
	{
		ReleaseActionsManager releaseActionsManager = GameObject.Find("ButtonReleaseAction").GetComponent<ReleaseActionsManager>();
		if (_enabled)
		{
			releaseActionsManager.SetReleaseActionButton(_releaseActionState);
		}
		else
		{
			releaseActionsManager.DisableButton();
		}
	}

	private GUIManagerState BaseState()
	{
		if (sniperLevel)
		{
			return GUIManagerState.Sniper;
		}
		if (gameLogicMode == GameLogicMode_JS.ShootingEnemies)
		{
			return GUIManagerState.ShootingEnemy;
		}
		return GUIManagerState.NormalGame;
	}

	private void SetGUIState(GUIManagerState _state)
	{
		guiManagerState = _state;
		allGUIDisabled = false;
		ApplyGUIState();
	}

	private GameObject[] GUIForState(GUIManagerState _state)
	{
		switch (_state)
		{
			case GUIManagerState.ShootingEnemy: return shootingEnemyGUI;
			case GUIManagerState.DragBody: return dragBodyGUI;
			case GUIManagerState.Hidden: return hiddenGUI;
			case GUIManagerState.BrainVision: return brainVisionGUI;
			case GUIManagerState.Sniper: return sniperGUI;
			default: return normalGameGUI;
		}
	}

	/// <summary>
	/// Shows the current state's objects and hides every other listed object; with the GUI off
	/// all of them are hidden. Open-world levels have their own touch interface, so there they
	/// all stay hidden.
	/// </summary>
	private void ApplyGUIState()
	{
		GameObject[] shown = GUIForState(guiManagerState);
		GameObject[][] allLists = { normalGameGUI, shootingEnemyGUI, dragBodyGUI, hiddenGUI, brainVisionGUI, sniperGUI };
		for (int l = 0; l < allLists.Length; l++)
		{
			for (int i = 0; i < allLists[l].Length; i++)
			{
				GameObject guiObject = allLists[l][i];
				if (!guiObject)
				{
					continue;
				}
				bool show = !allGUIDisabled && !openWorldLevel && System.Array.IndexOf(shown, guiObject) >= 0;
				// Only changes are applied, so objects that stay visible keep running.
				if (guiObject.activeSelf != show)
				{
					guiObject.SetActive(show);
				}
			}
		}
	}
}

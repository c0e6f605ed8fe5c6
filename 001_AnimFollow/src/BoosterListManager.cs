using UnityEngine;

/// <summary>
/// The booster list on the MenuInventory object: while EquipmentManager (or UO_InventoryDisplay)
/// shows it, the running boosters of BoosterSaveState are listed one a line inside the equipment
/// view's booster frame, with their time left or as suspended.
/// </summary>
public class BoosterListManager : MonoBehaviour
{
	public GUISkin guiSkin;
	public string suspendedText;
	public float lineHeight = 30f;
	
	private bool showBoosterList = false;
	private BoosterSaveState boosterSaveState;
	private EquipmentManager equipmentManager;
	
	private float originalWidth = 960f;
	private float originalHeight = 640f;
	
	// The frame belongs to the MainScreen scene, so it is looked up each time the list is shown.
	public void ShowBoosterList (bool _show)
	{
		showBoosterList = _show;
		if (_show)
		{
			boosterSaveState = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<BoosterSaveState>();
			equipmentManager = GameObject.FindGameObjectWithTag("EquipmentMenu").GetComponent<EquipmentManager>();
		}
	}
	
	void OnGUI ()
	{
		if (!showBoosterList)
			return;
		
		GUI.skin = guiSkin;
		Matrix4x4 svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / originalWidth, Screen.height / originalHeight, 1));
		
		Rect frame = equipmentManager.boosterBackgroundRectangle;
		int line = 0;
		foreach (BoosterSaveState.PurchasedBooster booster in boosterSaveState.PurchasedBoosterList)
		{
			if (!booster.isUsedNow)
				continue;
			string state = booster.isSospended ? suspendedText : string.Format("{0:00}:{1:00}:{2:00}", (int)booster.RemainingTime.TotalHours, booster.RemainingTime.Minutes, booster.RemainingTime.Seconds);
			GUI.Label(new Rect(frame.x, frame.y + line * lineHeight, frame.width, lineHeight), booster.name + "  " + state);
			line++;
		}
		
		GUI.matrix = svMat;
	}
}

using UnityEngine;

/// <summary>
/// Action button of the open-world touch player: a tap switches TouchLogic's action mode on or
/// off (taps then throw, detonate or use a speaker instead of moving and picking), and the button
/// shows buttonTextureList[1] while the mode is on, buttonTextureList[0] while it is off.
/// </summary>
public class OW_ActionButton : MonoBehaviour {

	public Texture2D[] buttonTextureList;

	private EnergyBarToolkit.EnergyBarRenderer energyBarRenderer;
	private TouchLogic touchLogic;

	void Awake () {
		energyBarRenderer = GetComponent<EnergyBarToolkit.EnergyBarRenderer>();
	}

	public void SetTouchLogic (TouchLogic _touchLogic) {
		touchLogic = _touchLogic;
	}

	public void ButtonClicked () {
		touchLogic.SetOW_ActionButton(!touchLogic.GetOwActionButtonStatus());
		energyBarRenderer.SetBaseTexture(buttonTextureList[touchLogic.GetOwActionButtonStatus() ? 1 : 0]);
	}
}

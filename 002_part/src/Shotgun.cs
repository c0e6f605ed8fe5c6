using UnityEngine;

/// <summary>
/// The player's shotgun on "GO_Shotgun": the same fire weapon as GunM9 (aim, fire, reload, stats
/// per upgrade level), with its own reload entry for the reload button.
/// </summary>
[System.Serializable]
public class Shotgun : GunM9
{
	public void ManualReloadShotgun()
	{
		ManualReloadGun();
	}
}

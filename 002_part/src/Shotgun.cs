using UnityEngine;

/// <summary>
/// The player's shotgun on "GO_Shotgun": the same fire weapon as GunM9 (aim, fire, reload, stats
/// per upgrade level), as weapon 2 with the shotgun ammo (item 9) and its own save counters, and
/// with its own reload entry for the reload button.
/// </summary>
[System.Serializable]
public class Shotgun : GunM9
{
	public void ManualReloadShotgun()
	{
		ManualReloadGun();
	}

	protected override int WeaponID()
	{
		return 2;
	}

	protected override int AmmoItemID()
	{
		return 9;
	}

	protected override void SaveAmmo()
	{
		inventoryContentForSave.actualShotgunClips = clips;
		inventoryContentForSave.shotgunClips = clips;
		inventoryContentForSave.shotgunBulletsLeft = bulletsLeft;
		inventoryContentForSave.shotgunTotalBullets = totalBullets;
		inventoryContentForSave.shotgunUsedBullets = usedBullets;
	}
}

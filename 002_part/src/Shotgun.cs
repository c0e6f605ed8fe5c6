using UnityEngine;

/// <summary>
/// The player's shotgun on "GO_Shotgun": the same fire weapon as GunM9 (aim, fire, reload, stats
/// per upgrade level), as weapon 2 with the shotgun ammo (item 9) and the shotgun fields of the
/// equipment save, and with its own reload entry for the reload button.
/// </summary>
[System.Serializable]
public class Shotgun : GunM9
{
	public void ManualReloadShotgun()
	{
		ManualReloadGun();
	}

	protected override int WeaponID() { return 2; }

	protected override int AmmoItemID() { return 9; }

	protected override ref int SavedActualClips() { return ref inventoryContentForSave.actualShotgunClips; }

	protected override ref int SavedClips() { return ref inventoryContentForSave.shotgunClips; }

	protected override ref int SavedBulletsLeft() { return ref inventoryContentForSave.shotgunBulletsLeft; }

	protected override ref int SavedTotalBullets() { return ref inventoryContentForSave.shotgunTotalBullets; }

	protected override ref int SavedUsedBullets() { return ref inventoryContentForSave.shotgunUsedBullets; }
}

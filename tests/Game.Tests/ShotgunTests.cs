/*
 * Sets up the shotgun and its shells in the equipment before the level starts, lets the level
 * settle for three seconds, then taps twice. It checks that exactly one shell was spent on the
 * guard: the guard's health drops by the shotgun's damage, and the save state and the HUD counter
 * each record one fewer shell. The gun's ammo stays untouched.
 */
using UnityEngine;
using Xunit;

public class ShotgunTests : EngineTest
{
	[Fact]
	public void AimedShotgunSpendsItsOwnShellOnTheGuardItHits()
	{
		Shotgun shotgun = null;
		// The shotgun and a box of its shells (item 9) as the main screen equipped them, the player
		// 8 m behind the guard; the shotgun aims at the guard's body, not at its capsule.
		InLevel level = InLevel.Load(l =>
		{
			GameObject equipment = GameObject.FindGameObjectWithTag("MenuEquipmentPage");
			Item shotgunItem = TitleScene.Obj("Shotgun", null, equipment).AddComponent<Item>();
			shotgunItem.ID_Weapon = 2;
			Item shells = TitleScene.Obj("ShotgunShells", null, equipment).AddComponent<Item>();
			shells.ID_Weapon = 9;
			shells.stack = 2;
			equipment.GetComponent<Character>().ArmorSlot[0] = shotgunItem;
			equipment.GetComponent<InventoryDisplay>().UpdatedList = new[] { shells.transform };
			l.player.GetComponent<EquippedWeaponAndItems>().equippedFireWeapon = 2;
			l.player.transform.position = new Vector3(0, 0, -8);
			GameObject.FindGameObjectWithTag("MainCamera").transform.position = new Vector3(0, 1.2f, -8);
			// With the guard on layer 9 and layer 9 removed from the shotgun's mask, the shot's
			// ray passes the guard's own collider.
			l.guard.layer = 9;
			shotgun = GameObject.Find("GO_Shotgun").GetComponent<Shotgun>();
			shotgun.layerMaskInspector = ~(1 << 9);
		});
		EquipmentInventoryContentSaveState saved = GameObject.Find("EquipInventoryContentForSave").GetComponent<EquipmentInventoryContentSaveState>();
		DoneEnemyHealth health = level.guard.GetComponent<DoneEnemyHealth>();
		PlayerLoop.RunSeconds(3);
		// Two clips, matching the stack of two shells set above.
		Assert.Equal(2, shotgun.clips);
		int total = shotgun.totalBullets;
		float before = health.health;

		HostInput.Tap(890, 510);
		PlayerLoop.RunFrames(3);
		HostInput.Tap(890, 430);
		PlayerLoop.RunFrames(3);
		Assert.Equal(before - shotgun.damage, health.health);
		Assert.Equal(shotgun.bulletsPerClip - 1, saved.shotgunBulletsLeft);
		Assert.Equal(total - 1, saved.shotgunTotalBullets);
		Assert.Equal(0, saved.gunTotalBullets);
		// The counter reads the clip minus one over the rest. With 8 per clip and 16 in total it
		// would show "7/8"; the subtraction runs before the string is joined.
		Assert.Equal(shotgun.bulletsPerClip - 1 + "/" + (total - shotgun.bulletsPerClip), level.weaponButtons.GetComponent<ButtonSelectionManager>().textCounter.StringToDisplayOnTimer);
		NoExceptions();
	}
}

using UnityEngine;

/// <summary>
/// A bullet-equip button of the sniper checkpoint screens ("Sniper_Button_*Equip"), touched
/// through TouchLogic. bulletKind is 1 perforating, 2 explosive or 3 poisoned.
/// </summary>
public class SniperBulletEquipButton : MonoBehaviour {

	public int bulletKind;

	private SniperRifle sniperRifle;

	void Awake () {
		sniperRifle = GameObject.Find("M24_Gun").GetComponent<SniperRifle>();
	}

	/// <summary>
	/// Equips this kind when it has bullets; a second tap goes back to normal bullets.
	/// </summary>
	void EquipSniperBullet () {
		if(sniperRifle.equippedBullet == bulletKind){
			sniperRifle.EquipBullet(0);
		}else if(sniperRifle.bulletsCount[bulletKind] > 0){
			sniperRifle.EquipBullet(bulletKind);
		}
	}

	void CheckIfEquippedHasBullets () {
		if(sniperRifle.equippedBullet == bulletKind && sniperRifle.bulletsCount[bulletKind] <= 0){
			sniperRifle.EquipBullet(0);
		}
	}
}

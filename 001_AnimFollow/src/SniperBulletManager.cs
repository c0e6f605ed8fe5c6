/*
 * Keeps the sniper's four bullet counts in one array. It loads them from the current horde and
 * from PlayerInformation, sends them to the gun on this GameObject by message, and writes changes
 * back to PlayerInformation. Each purchase adds one bullet and replies to the buyer with the
 * updated counts.
 */
using UnityEngine;

public class SniperBulletManager : MonoBehaviour 
{
	private PlayerInformation playerInformation;
	private EnemyOrdeSpawner enemyOrdeSpawner;

	//0.Normales, 1.Perforables, 2.Explosivas, 3.Envenenadora
	int[] bulletsCounterList = new int[4];

	// Use this for initialization
	void Awake () 
	{
		// Both lookups run in Awake, so the tagged PlayerInformation object and the object named
		// OrdeEnemySpawner must already exist, and actualOrde must index a valid horde.
		playerInformation = GameObject.FindWithTag("PlayerInformation").GetComponent<PlayerInformation>();
		enemyOrdeSpawner = GameObject.Find("OrdeEnemySpawner").GetComponent<EnemyOrdeSpawner>();

		bulletsCounterList[0] = enemyOrdeSpawner.ordeList[enemyOrdeSpawner.actualOrde].totalNormalBullets;
		bulletsCounterList[1] = playerInformation.sniperPerforatingBulletsCount;
		bulletsCounterList[2] = playerInformation.sniperExplosiveBulletsCount;
		bulletsCounterList[3] = playerInformation.sniperPoisonedBulletsCount;

		SetBulletsCount();
	}

	void SetBulletsCount()
	{
		// The normal count is read from the current horde's totalNormalBullets, not from
		// PlayerInformation, so it is reset for each horde while the special kinds carry over.
		bulletsCounterList[0] = enemyOrdeSpawner.ordeList[enemyOrdeSpawner.actualOrde].totalNormalBullets;
		bulletsCounterList[1] = playerInformation.sniperPerforatingBulletsCount;
		bulletsCounterList[2] = playerInformation.sniperExplosiveBulletsCount;
		bulletsCounterList[3] = playerInformation.sniperPoisonedBulletsCount;

		// SetBulletsCountOnGun reaches every component on this GameObject that defines it, and
		// each one receives this same array instance.
		SendMessage("SetBulletsCountOnGun",bulletsCounterList);
	}

	void SaveBulletsCount(int[] _bulletsCount)
	{
		bulletsCounterList[0] = _bulletsCount[0];
		bulletsCounterList[1] = _bulletsCount[1];
		bulletsCounterList[2] = _bulletsCount[2];
		bulletsCounterList[3] = _bulletsCount[3];

		playerInformation.sniperNormalBulletsCount = bulletsCounterList[0];
		playerInformation.sniperPerforatingBulletsCount = bulletsCounterList[1];
		playerInformation.sniperExplosiveBulletsCount = bulletsCounterList[2];
		playerInformation.sniperPoisonedBulletsCount = bulletsCounterList[3];
	}

	void RefreshSniperBulletsCount(int[] _bulletsCount)
	{
		bulletsCounterList[0] = _bulletsCount[0];
		bulletsCounterList[1] = _bulletsCount[1];
		bulletsCounterList[2] = _bulletsCount[2];
		bulletsCounterList[3] = _bulletsCount[3];

		playerInformation.sniperNormalBulletsCount = bulletsCounterList[0];
		playerInformation.sniperPerforatingBulletsCount = bulletsCounterList[1];
		playerInformation.sniperExplosiveBulletsCount = bulletsCounterList[2];
		playerInformation.sniperPoisonedBulletsCount = bulletsCounterList[3];
	}


	/// <summary>
	/// Replies to _sender with RemainingSniperBullets and the current counts.
	/// </summary>
	void GetRemainingBullets(GameObject _sender)
	{
		_sender.SendMessage("RemainingSniperBullets", bulletsCounterList);
	}

	/// <summary>
	/// Sent when a horde starts: the counts are read again for the new horde.
	/// </summary>
	void RequestRemainingBullets()
	{
		SetBulletsCount();
	}

	// The diamonds are already paid by TouchLogic; one bullet is added per purchase.
	void AddPerforantBullets(GameObject _sender)
	{
		AddBullets(1, _sender);
	}

	void AddExplosiveBullets(GameObject _sender)
	{
		AddBullets(2, _sender);
	}

	void AddPoisonedBullets(GameObject _sender)
	{
		AddBullets(3, _sender);
	}

	void AddBullets(int _bulletKind, GameObject _sender)
	{
		// _bulletKind is 1 to 3 from the purchase handlers. For example, AddExplosiveBullets with
		// 4 explosive bullets sets index 2 to 5, stores it as sniperExplosiveBulletsCount and
		// sends the array back to _sender.
		bulletsCounterList[_bulletKind] += 1;
		SaveBulletsCount(bulletsCounterList);
		GetRemainingBullets(_sender);
	}

	public int[] GetBulletCountForStartScreen()
	{
		// Returns the live array, so the caller sees later changes, and any write to it alters the
		// counts.
		return bulletsCounterList;
	}


}

using UnityEngine;

/// <summary>
/// The sniper rifle on "M24_Gun", next to SniperBulletManager. SniperButtonListener sends it Shoot
/// and Zoom; the bullet-equip buttons choose the kind it fires.
/// </summary>
public class SniperRifle : MonoBehaviour {

	public Camera crouchedCamera;
	public Camera zoomCamera;

	public float range = 1000f;

	// 0 normal, 1 perforating, 2 explosive, 3 poisoned, as in SniperBulletManager
	public int[] bulletsCount = new int[4];
	public int equippedBullet;

	private int indexCamera;

	private SniperButtonListener sniperButtonListener;
	private EnergyBarToolkit.EnergyBarRenderer ammoCounter;

	void Awake () {
		ammoCounter = GameObject.Find("SniperAmmoCounter").GetComponent<EnergyBarToolkit.EnergyBarRenderer>();
	}

	void Start () {
		sniperButtonListener = GameObject.Find("SniperPlayer").GetComponent<SniperButtonListener>();
	}

	/// <summary>
	/// Keeps SniperBulletManager's own array, so the bullets it adds are seen here.
	/// </summary>
	void SetBulletsCountOnGun (int[] _bulletsCount) {
		bulletsCount = _bulletsCount;
		ShowRemainingBullets();
	}

	public void EquipBullet (int _bulletKind) {
		equippedBullet = _bulletKind;
		ShowRemainingBullets();
	}

	void Zoom () {
		indexCamera = indexCamera == 0 ? 1 : 0;

		crouchedCamera.enabled = indexCamera == 0;
		zoomCamera.enabled = indexCamera == 1;

		sniperButtonListener.SetIndexCameraFromGun(indexCamera);
	}

	/// <summary>
	/// Fires through the middle of the active camera. A perforating bullet hits everything on its
	/// line, the others only the nearest thing.
	/// </summary>
	void Shoot () {
		if(bulletsCount[equippedBullet] <= 0){
			return;
		}

		bulletsCount[equippedBullet] -= 1;

		Camera activeCamera = indexCamera == 1 ? zoomCamera : crouchedCamera;
		Ray ray = activeCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));

		if(equippedBullet == 1){
			RaycastHit[] hits = Physics.RaycastAll(ray.origin, ray.direction, range);
			for(int i = 0; i < hits.Length; i++){
				BulletHit(hits[i]);
			}
		}else{
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, range)){
				BulletHit(hit);
			}
		}

		// The equipped kind spent, the next shots are normal bullets.
		if(bulletsCount[equippedBullet] <= 0){
			equippedBullet = 0;
		}

		SendMessage("RefreshSniperBulletsCount", bulletsCount);
		ShowRemainingBullets();
	}

	void BulletHit (RaycastHit _hit) {
		SniperEnemy_AI enemy = _hit.collider.GetComponentInParent<SniperEnemy_AI>();
		WorldInteractionObjectManager worldObject = _hit.collider.GetComponentInParent<WorldInteractionObjectManager>();

		if(enemy){
			enemy.ApplyAllDamegeWithRandomForce();
		}else if(worldObject){
			worldObject.HittedByGun(_hit);
		}

		// Each prefab carries the SniperEnemyCollector its manager reads.
		if(equippedBullet == 2){
			Instantiate(Resources.Load("SniperModeResources/ExplosionSphere"), _hit.point, Quaternion.identity);
		}else if(equippedBullet == 3){
			Instantiate(Resources.Load("SniperModeResources/PoisonEffect"), _hit.point, Quaternion.identity);
		}
	}

	void ShowRemainingBullets () {
		ammoCounter.SetStringToDisplayOnTimer(bulletsCount[equippedBullet].ToString());
	}
}

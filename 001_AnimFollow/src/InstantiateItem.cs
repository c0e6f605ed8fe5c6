using UnityEngine;

/// <summary>
/// Pickup spot on the crafting desk ("ItemPosition_01/02", "WeaponPosition_01/02"): a finished
/// item or weapon is spawned here as a child, so CreateItemManager sees the spot busy until the
/// player picks it up.
/// </summary>
public class InstantiateItem : MonoBehaviour
{
	// Indexed by item id / weapon id
	public GameObject[] itemObjects = new GameObject[0];
	public GameObject[] weaponObjects = new GameObject[0];

	public void InstantiateItemNow(int _itemID)
	{
		Spawn(itemObjects[_itemID]);
	}

	public void InstantiateWeaponNow(int _weaponID)
	{
		Spawn(weaponObjects[_weaponID]);
	}

	private void Spawn(GameObject _source)
	{
		GameObject spawned = Instantiate(_source, transform.position, transform.rotation) as GameObject;
		// Inventory stacks are matched by name
		spawned.name = _source.name;
		spawned.transform.parent = transform;
	}
}

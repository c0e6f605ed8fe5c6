using UnityEngine;

/// <summary>
/// Marks an item (or a child of it) that is picked up some other way: Item then ignores its own
/// touch and pick-up entry points.
/// </summary>
[AddComponentMenu("Inventory/Items/First Person Pick Up")]
public class FirstPersonPickUp : MonoBehaviour
{
}

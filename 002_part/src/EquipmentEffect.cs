using UnityEngine;

/// <summary>
/// Optional effect script on an inventory item. Item only checks that it is there and keeps it in
/// its static equipmentEffect field.
/// </summary>
[AddComponentMenu("Inventory/Items/Equipment Effect")]
public class EquipmentEffect : MonoBehaviour
{
}

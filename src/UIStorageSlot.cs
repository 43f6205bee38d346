using UnityEngine;

/// <summary>
/// Item slot that keeps its content synchronized to the UIItemStorage slot's content.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	/// <summary>
	/// Index into the storage; with no storage set, the slot reads as empty and returns any dropped
	/// item unchanged.
	/// </summary>
	public int slot = 0;

	/// <summary>
	/// Get the observed inventory item -- the item stored in the storage array.
	/// </summary>

	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// Accept the dragged item.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item) { return (storage != null) ? storage.Replace(slot, item) : item; }
}

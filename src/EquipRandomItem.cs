using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Example script showing how to equip a random item to the object containing 'InvEquipment'.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	/// <summary>
	/// Each click equips a new random item with quality 0 to 11 and a level within the item's
	/// range.
	/// </summary>
	void OnClick ()
	{
		if (equipment == null) return;

		// List of all items
		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int qualityCount = 12;

		// Pick a random item
		int itemID = Random.Range(0, items.Count);
		InvBaseItem bi = items[itemID];

		InvGameItem item = new InvGameItem(itemID, bi);
		item.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

		// Tell the equipment to equip this item
		equipment.Equip(item);
	}
}

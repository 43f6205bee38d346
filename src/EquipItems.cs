/*
 * At start, equips the object with the listed item IDs resolved from the item database, giving
 * each a random quality and a level within its item's range. An equipment component is added if
 * none exists.
 */
using UnityEngine;

/// <summary>
/// This script is just an easy way to create an inventory setup for the player.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();

			if (eq == null)
			{
				eq = gameObject.AddComponent<InvEquipment>();
			}

			int qualityCount = 12;

			for (int i = 0, f = itemIDs.Length; i < f; i++)
			{
				int itemID = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(itemID);

				if (bi != null)
				{
					InvGameItem item = new InvGameItem(itemID, bi);
					item.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
					item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemID);
			}
		}
		// Removes this component after its single pass, even when no IDs were listed.
		Destroy(this);
	}
}

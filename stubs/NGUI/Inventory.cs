// Small working replacement of the NGUI inventory types that the example components call: items,
// the item database, equipment, storage and the item slot base. Quality and slot names are ours.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { None, Head, Torso, Legs, Feet, RightHand, LeftHand }

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1, maxItemLevel = 1;
	/// <summary>The prefab that attachment points of this slot carry.</summary>
	public GameObject attachment;
}

public class InvGameItem
{
	public enum Quality { Scrap, Crude, Plain, Common, Solid, Fine, Keen, Rare, Prime, Heroic, Mythic, Unique }

	public int id;
	public InvBaseItem baseItem;
	public Quality quality = Quality.Common;
	public int itemLevel = 1;

	public InvGameItem (int id, InvBaseItem baseItem) { this.id = id; this.baseItem = baseItem; }

	public string name { get { return baseItem.name; } }
}

/// <summary>The level's databases enlist themselves while enabled.</summary>
public class InvDatabase : MonoBehaviour
{
	public static List<InvDatabase> list = new List<InvDatabase>();
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable () { list.Add(this); }
	void OnDisable () { list.Remove(this); }

	public static InvBaseItem FindByID (int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items) if (item.id == id) return item;
		return null;
	}
}

/// <summary>The items worn, one a slot; attachment points below carry what is worn in theirs.</summary>
public class InvEquipment : MonoBehaviour
{
	Dictionary<InvBaseItem.Slot, InvGameItem> items = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public InvGameItem Equip (InvGameItem item) { return Replace(item.baseItem.slot, item); }

	/// <summary>Hands back the item worn before, or the new one unchanged when its slot doesn't fit.</summary>
	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem.slot != slot) return item;
		InvGameItem old = GetItem(slot);
		items[slot] = item;
		foreach (InvAttachmentPoint ip in GetComponentsInChildren<InvAttachmentPoint>())
			if (ip.slot == slot) ip.Attach(item != null ? item.baseItem.attachment : null);
		return old;
	}

	public InvGameItem GetItem (InvBaseItem.Slot slot)
	{
		InvGameItem item;
		items.TryGetValue(slot, out item);
		return item;
	}
}

public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	Dictionary<int, InvGameItem> items = new Dictionary<int, InvGameItem>();

	public InvGameItem GetItem (int slot)
	{
		InvGameItem item;
		items.TryGetValue(slot, out item);
		return item;
	}

	/// <summary>Hands back the item stored there before; an index out of range takes nothing.</summary>
	public InvGameItem Replace (int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= maxItemCount) return item;
		InvGameItem old = GetItem(slot);
		items[slot] = item;
		return old;
	}
}

/// <summary>A slot that shows the item it observes and swaps it with the item in hand on click.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
	public UILabel label;
	/// <summary>The item in hand, shared by every slot.</summary>
	public static InvGameItem draggedItem;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace (InvGameItem item);

	void OnClick () { draggedItem = Replace(draggedItem); }

	void Update ()
	{
		InvGameItem item = observedItem;
		if (label != null) label.text = item != null ? item.name : "";
	}
}

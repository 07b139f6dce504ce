using UnityEngine;

/// <summary>
/// The store's equip button: equips the item shown (ItemStore.SetButtons points it there).
/// </summary>
public class btn_Equip : MonoBehaviour {

	public ItemStore ItemStoreSkr;

	void OnClick () {
		if (ItemStoreSkr != null) {
			ItemStoreSkr.Equip();
		}
	}
}

using UnityEngine;

/// <summary>
/// The store's buy button: buys the item shown (ItemStore.SetButtons points it there).
/// </summary>
public class btnBuy : MonoBehaviour {

	public ItemStore ItemStoreSkr;

	void OnClick () {
		if (ItemStoreSkr != null) {
			ItemStoreSkr.Buy();
		}
	}
}

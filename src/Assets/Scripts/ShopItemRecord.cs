/*
 * Holds one shop item's text, price and unlock link plus its locked, purchased and active flags.
 * The flags persist in PlayerPrefs under keys built from the title, so records with the same title
 * share stored state.
 */
using UnityEngine;

public class ShopItemRecord {

	public string title;
	public string description;
	public int price;
	public bool locked;
	public int unlockOnPurchase;
	private bool defaultLocked;
	
	public bool purchased;
	public bool active;

	public ShopItemRecord(string newTitle, string newDescription, int newPrice, int newUnlockOnPurchase, bool newDefaultLocked = true) {
		title = newTitle;
		description = newDescription;
		price = newPrice;
		unlockOnPurchase = newUnlockOnPurchase;
		locked = newDefaultLocked;
		defaultLocked = newDefaultLocked;

		purchased = false;
		active = false;
	}

	public void load() {
		// Items created unlocked ignore any saved lock state; the others default to locked when no
		// key is stored.
		if (!defaultLocked) {
			locked = false;
		} else {
			locked = PlayerPrefs.GetInt(title + " locked", 1) == 1 ? true : false;
		}
		purchased = PlayerPrefs.GetInt(title + " purchased", 0) == 1 ? true : false;
		active = PlayerPrefs.GetInt(title + " active", 0) == 1 ? true : false;
	}

	public void save() {
		PlayerPrefs.SetInt(title + " locked", locked ? 1 : 0);
		PlayerPrefs.SetInt(title + " purchased", purchased ? 1 : 0);
		PlayerPrefs.SetInt(title + " active", active ? 1 : 0);
	}
}

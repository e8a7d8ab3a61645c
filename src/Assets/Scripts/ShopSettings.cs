/*
 * Keeps the shop's upgrade records and the player's money in PlayerPrefs, and turns bought
 * upgrades into starting values for a run. getInstance builds one shared object whose constructor
 * fills every record slot with defaults and then loads saved state over them. load reads the
 * records and money, then derives starting health, ammo power and money multiplier from the active
 * records. save writes everything and reloads, and reset restores default records with zero money
 * before saving.
 */
using UnityEngine;

public class ShopSettings
{
	/// <summary>
	/// load and save loop over exactly this many slots, and the eight indices below use 0 to 7 once
	/// each, so internalReset fills every slot.
	/// </summary>
	public static int TOTAL_SHOP_ITEMS = 8;
	public static int HEALTH_UPGRADE_1 = 1;
	public static int CASH_UPGRADE_1 = 2;
	public static int WEAPONS_UPGRADE_1 = 0;
	public static int WEAPONS_UPGRADE_2 = 3;
	public static int HEALTH_UPGRADE_2 = 4;
	public static int CASH_UPGRADE_2 = 5;
	public static int HEALTH_UPGRADE_3 = 6;
	public static int CASH_UPGRADE_3 = 7;
	public int playerMoney;
	/// <summary>
	/// Derived by load from the active records and overwritten by every load or save.
	/// </summary>
	public int startingAmmoPower;
	public int moneyMultiplier;
	public int startingHealth;
	private static ShopSettings instance;
	public ShopItemRecord[] shopItemRecords;

	public bool anyUpgradesActive;

	public int scoreMultiplier = 1;
	
	public ShopSettings()
	{
		shopItemRecords = new ShopItemRecord[TOTAL_SHOP_ITEMS];
		// Must run before load, because the new array holds only nulls and load calls load on
		// every slot.
		internalReset();
		load();
	}

	public void internalReset()
	{
		// The fourth argument is another slot index, which for the top tier of each chain is its
		// own slot; only the first tier of each chain gets false as the fifth argument.
		shopItemRecords[WEAPONS_UPGRADE_1] = new ShopItemRecord("Weapons Upgrade 1",
		                                                        "Start the game with Triple Fire",
		                                                        1500,
		                                                        ShopSettings.WEAPONS_UPGRADE_2,
		                                                        false);
		shopItemRecords[WEAPONS_UPGRADE_2] = new ShopItemRecord("Weapons Upgrade 2",
		                                                        "Start the game with Quadruple Fire",
		                                                        3000,
		                                                        ShopSettings.WEAPONS_UPGRADE_2,
		                                                        true);
		shopItemRecords[HEALTH_UPGRADE_1] = new ShopItemRecord("Health Upgrade 1",
		                                                        "Start the game with Extra Health",
		                                                        1500,
		                                                        ShopSettings.HEALTH_UPGRADE_2,
		                                                        false);
		shopItemRecords[HEALTH_UPGRADE_2] = new ShopItemRecord("Health Upgrade 2",
	                                                        "Start the game with Even More Health",
	                                                        3000,
	                                                        ShopSettings.HEALTH_UPGRADE_3,
	                                                        true);
		shopItemRecords[HEALTH_UPGRADE_3] = new ShopItemRecord("Health Upgrade 3",
	                                                        "Start the game with Maximum Health",
	                                                        6000,
	                                                        ShopSettings.HEALTH_UPGRADE_3,
	                                                        true);
		shopItemRecords[CASH_UPGRADE_1] = new ShopItemRecord("Cash Upgrade 1",
		                                                        "Get more cash from each coin",
		                                                        3000,
		                                                        ShopSettings.CASH_UPGRADE_2,
		                                                        false);
		shopItemRecords[CASH_UPGRADE_2] = new ShopItemRecord("Cash Upgrade 2",
	                                                        "Even more cash per coin",
	                                                        6000,
	                                                        ShopSettings.CASH_UPGRADE_3,
	                                                        true);
		shopItemRecords[CASH_UPGRADE_3] = new ShopItemRecord("Cash Upgrade 3",
	                                                        "Maximum cash per coin",
	                                                        9000,
	                                                        ShopSettings.CASH_UPGRADE_3,
	                                                        true);
	}

	public void reset()
	{
		internalReset();
		playerMoney = 0;
		save();
	}

	public void load()
	{
		// Cleared first so an older true does not survive when no record is active now.
		anyUpgradesActive = false;
		for (int i=0;i<ShopSettings.TOTAL_SHOP_ITEMS;i++)
		{
			shopItemRecords[i].load();
			if (shopItemRecords[i].active)
			{
				anyUpgradesActive = true;
			}
		}
		// Falls back to 0 when no money has been saved.
		playerMoney = PlayerPrefs.GetInt("Player Money",0);
		// The highest active tier wins: with tiers 1 and 2 active, the chain stops at tier 2 and
		// gives 20; with none active, the base is 10.
		if (shopItemRecords[HEALTH_UPGRADE_3].active)
		{
			startingHealth = 25;
		}
		else if (shopItemRecords[HEALTH_UPGRADE_2].active)
		{
			startingHealth = 20;
		}
		else if (shopItemRecords[HEALTH_UPGRADE_1].active)
		{
			startingHealth = 15;
		}
		else
		{
			startingHealth = 10;
		}
		// Weapons tier 2 gives 3, tier 1 gives 2, and otherwise the value is 1.
		if (shopItemRecords[WEAPONS_UPGRADE_2].active)
		{
			startingAmmoPower = 3;
		}
		else if (shopItemRecords[WEAPONS_UPGRADE_1].active)
		{
			startingAmmoPower = 2;
		}
		else
		{
			startingAmmoPower = 1;
		}
		// Cash tiers 3, 2 and 1 give multipliers 4, 3 and 2, checked from the top down, with 1
		// when none is active.
		if (shopItemRecords[CASH_UPGRADE_3].active)
		{
			moneyMultiplier = 4;
		}
		else if (shopItemRecords[CASH_UPGRADE_2].active)
		{
			moneyMultiplier = 3;
		}
		else if (shopItemRecords[CASH_UPGRADE_1].active)
		{
			moneyMultiplier = 2;
		}
		else
		{
			moneyMultiplier = 1;
		}
	}
	public void save()
	{
		for (int i=0;i<ShopSettings.TOTAL_SHOP_ITEMS;i++)
		{
			shopItemRecords[i].save();
		}
		PlayerPrefs.SetInt("Player Money",playerMoney);
		// Reloading recomputes anyUpgradesActive and the starting values, so a change followed by
		// save takes effect without a separate load call.
		load();
	}

	public static ShopSettings getInstance()
	{
		// The first call constructs the object and loads it; later calls return the same object,
		// so every caller shares its state.
		if (instance==null)
		{
			instance = new ShopSettings();
		}
		return instance;
	}
}

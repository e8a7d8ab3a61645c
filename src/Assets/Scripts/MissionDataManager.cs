/*
 * Builds a fresh loot list from a theme and zone on every call. StartMission keeps that list as
 * the current mission's loot in shared static state, and GetLootChoice draws from it.
 * GetLootListForMission gives the same items as text for display without touching the current
 * loot.
 */
using System.Collections.Generic;

// What loot each mission's sacks hold, and the loot of the mission being flown.
public class MissionDataManager
{
	private static List<string> currentLoot = new List<string>();
	private static System.Random random = new System.Random();

	public static void Init()
	{
		// After Init the list is empty, so StartMission must run before GetLootChoice indexes it.
		currentLoot = new List<string>();
	}

	public static void StartMission(int theme, int zone)
	{
		currentLoot = getLoot(theme, zone);
	}

	// one item of the current mission's loot, at random
	public static string GetLootChoice()
	{
		// random.Next(n) gives 0 to n - 1, so each item is equally likely; a duplicate item would
		// count twice.
		return currentLoot[random.Next(currentLoot.Count)];
	}

	public static string GetLootListForMission(int theme, int zone)
	{
		// One item per line: a forest mission in zone 4 gives six lines, the secret pass last.
		return string.Join("\n", getLoot(theme, zone).ToArray());
	}

	private static List<string> getLoot(int theme, int zone)
	{
		List<string> loot = new List<string>();
		// The zone only adds extras (zone 4's pass, and coltan in the sea's zone 1); any theme
		// value not listed gets the two default items.
		switch (theme)
		{
			case ScoreKeeper.FOREST_THEME:
				loot.AddRange(new string[] { InventoryDictionary.CEDAR, InventoryDictionary.MAPLE, InventoryDictionary.MAHOGANY, InventoryDictionary.RUBBER_SAP, InventoryDictionary.BRASS });
				if (zone == 4) loot.Add(InventoryDictionary.FOREST_BANDITS_SECRET_PASS);
				break;
			case ScoreKeeper.CITY_THEME:
				loot.AddRange(new string[] { InventoryDictionary.CITY_SHIP_COMPONENT, InventoryDictionary.SERVER, InventoryDictionary.MOUNTAIN_SPIRIT_LIQUOR, InventoryDictionary.BRASS });
				if (zone == 4) loot.Add(InventoryDictionary.CITY_BANDITS_SECRET_PASS);
				break;
			case ScoreKeeper.SEA_THEME:
				loot.AddRange(new string[] { InventoryDictionary.OCEAN_SHIP_COMPONENT, InventoryDictionary.OIL_DRUM, InventoryDictionary.DIAMONDS });
				if (zone == 1) loot.Add(InventoryDictionary.COLTAN);
				if (zone == 4) loot.Add(InventoryDictionary.OCEAN_BANDITS_SECRET_PASS);
				break;
			default:
				loot.AddRange(new string[] { InventoryDictionary.MANGANESE, InventoryDictionary.OLD_STYLE_BATTERY });
				break;
		}
		return loot;
	}
}

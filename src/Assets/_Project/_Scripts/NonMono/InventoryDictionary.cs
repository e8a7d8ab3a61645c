/*
 * Maps item names, the same strings Inventory uses as descriptions, to whether the sale dialog may
 * sell them and to a unit price. Both tables are built lazily on the first GetCanSell or GetValue
 * call, and InventoryItem's constructor reads the price once for each new stack. Unknown names are
 * unsellable and priced at 10.
 */
using UnityEngine;
using System.Collections;

public class InventoryDictionary
{
    /// <summary>
    /// These strings are both the displayed names and the lookup keys, so changing one changes the
    /// label, and saved descriptions holding the old string stop matching and fall back to
    /// unsellable at price 10.
    /// </summary>
    public const string CEDAR = "Cedar";
    public const string MAHOGANY = "Mahogany";
    public const string RUBBER_SAP = "Rubber Sap";
    public const string MAPLE = "Maple";
    public const string BRASS = "Brass";

    public const string OLD_KEY = "Old Key";

    public const string BANDIT_LEADERS_MEMORY_STICK = "Bandit Leader's memory stick.";
    public const string SHARES = "ICS Shares";
    public const string KUSUMS_NECKLACE = "Kusum's Necklace";
    public const string SERVER = "Server";

    public const string OCEAN_SHIP_COMPONENT = "Ocean bandit ship part";
    public const string DIAMONDS = "Diamonds";

    public const string CITY_SHIP_COMPONENT = "City bandit ship part";

    public const string CITY_BANDITS_SECRET_PASS = "High-level Bandit Secret Pass (City Branch)";
    public const string OCEAN_BANDITS_SECRET_PASS = "High-level Bandit Secret Pass (Ocean Branch)";
    public const string FOREST_BANDITS_SECRET_PASS = "High-level Bandir Secret Pass (Forest Branch)";

    public const string MOUNTAIN_SPIRIT_LIQUOR = "Mountain Spirit Liquor";

    public const string COLTAN = "Coltan";
    public const string OLD_STYLE_BATTERY = "Old style battery";
    public const string OIL_DRUM = "Oil Drum";
    public const string MANGANESE = "Manganese";

    /// <summary>
    /// Boxed values keyed by name: ints here and bools in canSell.
    /// </summary>
    private static Hashtable itemValues;
    private static Hashtable canSell;

    /// <summary>
    /// Only itemValues is checked for null, so both tables are filled together in one call.
    /// Hashtable.Add throws on a repeated key, and the early return keeps later calls from adding
    /// the entries again.
    /// </summary>
    public static void initItemValues()
    {
        if(itemValues != null)
            return;

        canSell = new Hashtable();

        itemValues = new Hashtable();
        canSell.Add(CEDAR,true);
        itemValues.Add(CEDAR,10);
        canSell.Add(MAHOGANY,true);
        itemValues.Add(MAHOGANY, 50);
        canSell.Add(RUBBER_SAP,true);
        itemValues.Add(RUBBER_SAP, 30);
        canSell.Add(MAPLE,true);
        itemValues.Add(MAPLE, 100);
        canSell.Add(BRASS,true);
        itemValues.Add(BRASS, 90);
        

        // These are not sellable and have no price entry, so GetValue gives them 10.
        canSell.Add(OLD_KEY,false);
        canSell.Add(BANDIT_LEADERS_MEMORY_STICK,false);
        canSell.Add(SHARES,false);
        canSell.Add(KUSUMS_NECKLACE,false);

        canSell.Add(SERVER,true);
        itemValues.Add(SERVER, 10);
        canSell.Add(OCEAN_SHIP_COMPONENT,true);
        itemValues.Add(OCEAN_SHIP_COMPONENT, 10);
        canSell.Add(DIAMONDS,true);
        itemValues.Add(DIAMONDS, 10);
        canSell.Add(CITY_SHIP_COMPONENT,true);
        itemValues.Add(CITY_SHIP_COMPONENT, 10);

        canSell.Add(CITY_BANDITS_SECRET_PASS,true);
        itemValues.Add(CITY_BANDITS_SECRET_PASS,100);
        canSell.Add(OCEAN_BANDITS_SECRET_PASS,true);
        itemValues.Add(OCEAN_BANDITS_SECRET_PASS,200);
        canSell.Add(FOREST_BANDITS_SECRET_PASS,true);
        itemValues.Add(FOREST_BANDITS_SECRET_PASS,50);

        canSell.Add(MOUNTAIN_SPIRIT_LIQUOR,true);
        itemValues.Add(MOUNTAIN_SPIRIT_LIQUOR,60);

        canSell.Add(COLTAN, true);
        itemValues.Add(COLTAN, 100);
        canSell.Add(OLD_STYLE_BATTERY, true);
        itemValues.Add(OLD_STYLE_BATTERY, 150);
        canSell.Add(OIL_DRUM, true);
        itemValues.Add(OIL_DRUM, 200);
        canSell.Add(MANGANESE, true);
        itemValues.Add(MANGANESE, 120);

    }
    /// <summary>
    /// Names missing from the table are treated as not sellable.
    /// </summary>
    public static bool GetCanSell(string itemID)
    {
        initItemValues();
        if (canSell.ContainsKey(itemID))
        {
            return (bool)canSell[itemID];
        }

        return false;

    }

   

    /// <summary>
    /// Returns 10 for names with no price, including the unsellable ones, which matches
    /// InventoryItem's default value.
    /// </summary>
    public static int GetValue(string itemID)
    {
        initItemValues();
        if (itemValues.ContainsKey(itemID))
        {
            return (int)itemValues[itemID];
        }

        return 10;

    }
}

/*
 * Holds one inventory stack, a name and a count, and takes its unit price from InventoryDictionary
 * when constructed, which defaults to 10.
 */
using UnityEngine;

public class InventoryItem
{
    public string description;
    public string longDescription;
    public int quantity;
    public double probability;
    public bool reservedForQuest;
    public int value = 10;

    public InventoryItem(string cDescription, int cQuantity)
    {
        description = cDescription;
        quantity = cQuantity;
        longDescription = string.Empty;

        value = InventoryDictionary.GetValue(description);
    }

}

/*
 * Keeps the player's item stacks in static lists, draws them as a paged IMGUI list of three rows,
 * and runs a sell dialog that turns a chosen quantity into money. Init must run first to create
 * the lists and load the textures and click sound. AddItem and AddPendingItem merge stacks by
 * description, RemoveItem subtracts and drops empty stacks, and Save and Load mirror items into
 * PlayerPrefs. OnGUI reads shared button state (currentButton and the pressed flags) that is set
 * from outside, so mouse clicks and physical controls drive the same actions. Pending items are
 * collected apart and reach the totals only through AddPendingItemsToTotal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Inventory
{
    /// <summary>
    /// AddItem merges into an existing entry with the same description rather than adding a second
    /// one, and a stack's list index decides which page and row it shows on.
    /// </summary>
    public static List<InventoryItem> items;
    /// <summary>
    /// Items gathered separately; they reach items only through AddPendingItemsToTotal.
    /// </summary>
    public static List<InventoryItem> pendingItems;
    /// <summary>
    /// Zero-based page; the rows shown are items currentPage*itemsPerPage and up to two more, so
    /// page 1 shows items 3 to 5.
    /// </summary>
    private static int currentPage;
    public static bool showSaleOption; //don't show option for sale if in "use item" dialog
    public static bool showingSaleDilemma; //we're currently trying to sell/not an item
    static Texture2D itemTabTexture;
    static Texture2D tabTextureWhite;
    static Texture2D tabTextureBlack;
    static Texture2D previousButtonTexture;
    static Texture2D nextButtonTexture;
    /// <summary>
    /// Index into items, not a button index; it is set when a row is clicked.
    /// </summary>
    static int currentSellingItem; //when selling/not selling, this is the refererent item.
    /// <summary>
    /// Kept between 1 and the stack's quantity by the arrow buttons in the sell dialog.
    /// </summary>
    static int currentSellingQuantity;
    static GameObject clickSoundPlayer;
    /// <summary>
    /// The button layout depends on this: itemsPerPage-1 is the previous-page button, itemsPerPage
    /// to itemsPerPage*2-1 are the item rows, and itemsPerPage*2 is the next-page button, which
    /// gives 2, 3 to 5 and 6.
    /// </summary>
    static int itemsPerPage = 3;
    public static bool fromShop;
    public static bool fromQuestLog;

    /// <summary>
    /// Indexed by button number; OnGUI asks each record for its texture given currentButton, and
    /// the sell dialog uses 9, 10 and 14.
    /// </summary>
    public static MenuButtonRecord[] buttons;
    public static int currentButton;
    /// <summary>
    /// Set from outside; the sell dialog clears left and right after one quantity change, so one
    /// press moves the quantity by one.
    /// </summary>
    public static bool leftPressed;
    public static bool rightPressed;
    public static bool selectPressed;

    /// <summary>
    /// Its currentButton is reset together with this class's whenever the sell dialog opens or
    /// closes under physical controls, so it must be assigned before then.
    /// </summary>
    public static ShopBehaviour shop;

    /// <summary>
    /// Must run before anything touches items or OnGUI, since the lists start out null. The click
    /// sound object survives scene loads because the static field holding it outlives scenes.
    /// </summary>
    public static void Init()
    {
        items = new List<InventoryItem>();
        pendingItems = new List<InventoryItem>();
        tabTextureWhite = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/WhiteTab")) as Texture2D;
        tabTextureBlack = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/BlackTab")) as Texture2D;
        previousButtonTexture = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/InventoryPreviousBtn")) as Texture2D;
        nextButtonTexture = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/InventoryNextBtn")) as Texture2D;
        clickSoundPlayer = UnityEngine.Object.Instantiate(Resources.Load("ClickSoundPlayer")) as GameObject;
        UnityEngine.Object.DontDestroyOnLoad(clickSoundPlayer);
    }

    /// <summary>
    /// Only the page is reset; the sell dialog flags are left as they are.
    /// </summary>
    public static void ResetGUI()
    {
        currentPage = 0;
    }

    //this method handles the case where there are gaps in the list of button items.
    public static int CorrectButtonIndex(int suggestedIndex, bool goingUp)
    {
        //while we're on an item button (rather than prev/next buttons) whose item doesn't exist.
        while (suggestedIndex >= itemsPerPage
               && suggestedIndex <= itemsPerPage * 2 - 1
               && suggestedIndex - itemsPerPage + currentPage * itemsPerPage >= items.Count)
        {
            //we went up, past the prev button.
            if (goingUp)
            {
                // Example with 4 items on page 1, where items 3 to 5 would show: index 5 maps to
                // item 5, which is missing, so it steps to 4, still missing, then to 3, which is
                // item 3, and stops. If even the first row is empty, going up lands on 0.
                if (suggestedIndex == itemsPerPage)
                    suggestedIndex = 0;
                else
                    suggestedIndex--;
            }
            else //we went left from a blank row.
            {
                // Jumps to itemsPerPage*2+1 (7 with three per page), which is outside the row
                // range and so ends the loop.
                suggestedIndex = itemsPerPage * 2 + 1;
            }
        }

        return suggestedIndex;
    }

    /// <summary>
    /// Only items is emptied; pendingItems and currentPage stay as they are.
    /// </summary>
    public static void ClearAll()
    {
        items.Clear();
    }

    /// <summary>
    /// Called on every IMGUI pass and draws either the sell dialog or the page list, never both.
    /// Each button is a black tab, an inner tab whose texture comes from the matching button
    /// record, and an invisible GUI.Button laid over it for mouse clicks.
    /// </summary>
    public static void OnGUI()
    {
        if (showingSaleDilemma)
        {
            GUI.DrawTexture(ScreenFitter.getInstance().inventorySaleDilemmaRect,tabTextureBlack);
			GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventorySaleDilemmaRect),tabTextureWhite);

            // Unknown descriptions count as not sellable, so they get the OK-only branch.
            if (InventoryDictionary.GetCanSell(items[currentSellingItem].description))
            {
                GUI.Label(ScreenFitter.getInstance().inventorySaleDilemmaTitleRect,"Sell how many "+items[currentSellingItem].description + "?", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
                // The total uses the value stored on the item: value 100 with quantity 3 shows "3
                // for 300".
                GUI.Label(ScreenFitter.getInstance().inventorySaleDilemmaQuantityRect,
                            currentSellingQuantity + " for " + (items[currentSellingItem].value * currentSellingQuantity).ToString(), GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);

                //DRAWING PREVIOUS BUTTON
                GUI.DrawTexture(ScreenFitter.getInstance().inventorySaleDilemmaPreviousRect, tabTextureBlack);
				GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventorySaleDilemmaPreviousRect), buttons[14].GetCurrentTexture(currentButton));
                GUI.DrawTexture(ScreenFitter.getInstance().inventorySaleDilemmaPreviousRect, previousButtonTexture, ScaleMode.ScaleToFit);
                // The quantity arrows share button 14 with the OK button; left and right presses
                // act only while that button is selected.
                if (GUI.Button(ScreenFitter.getInstance().inventorySaleDilemmaPreviousRect, string.Empty, GUIStyle.none) || ((currentButton == 14) && leftPressed))
                {
                    leftPressed = false;
                    clickSoundPlayer.audio.Play();
                    // The quantity never drops below 1.
                    if (currentSellingQuantity > 1)
                        currentSellingQuantity--;
                }

                //DRAWING NEXT BUTTON
                GUI.DrawTexture(ScreenFitter.getInstance().inventorySaleDilemmaNextRect, tabTextureBlack);
				GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventorySaleDilemmaNextRect), buttons[14].GetCurrentTexture(currentButton));
                GUI.DrawTexture(ScreenFitter.getInstance().inventorySaleDilemmaNextRect, nextButtonTexture, ScaleMode.ScaleToFit);
                if (GUI.Button(ScreenFitter.getInstance().inventorySaleDilemmaNextRect, string.Empty, GUIStyle.none) || ((currentButton == 14) && rightPressed))
                {
                    rightPressed = false;
                    clickSoundPlayer.audio.Play();
                    // Capped at the stack's current quantity, so the sale never asks RemoveItem
                    // for more than exists.
                    if (currentSellingQuantity < items[currentSellingItem].quantity)
                        currentSellingQuantity++;
                }

                //DRAWING YES BUTTON
                GUI.DrawTexture(ScreenFitter.getInstance().inventorySaleDilemmaYesRect,tabTextureBlack);
				GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventorySaleDilemmaYesRect), buttons[9].GetCurrentTexture(currentButton));
                GUI.Label(ScreenFitter.getInstance().inventorySaleDilemmaYesRect, "Sell", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);

                //if user clicked yes to sell
                if (GUI.Button(ScreenFitter.getInstance().inventorySaleDilemmaYesRect, string.Empty, GUIStyle.none) || (selectPressed && (currentButton == 9)))
                {
                    clickSoundPlayer.audio.Play();
                    //increment player's money
                    ShopSettings.getInstance().playerMoney += items[currentSellingItem].value * currentSellingQuantity;

                    //remove item from inventory.
                    RemoveItem(items[currentSellingItem].description, currentSellingQuantity);
                    showingSaleDilemma = false;

                    // Under physical controls, focus returns to button 0 both here and in the
                    // shop, so the two stay in step.
                    if (MenuInputManager.physicalControlsActive)
                    {
                        currentButton = 0;
                        shop.currentButton = 0;
                    }

                    //save inventory.
                    Save();
                }

                //DRAWING NO BUTTON
                GUI.DrawTexture(ScreenFitter.getInstance().inventorySaleDilemmaNoRect, tabTextureBlack);
				GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventorySaleDilemmaNoRect), buttons[10].GetCurrentTexture(currentButton));
                GUI.Label(ScreenFitter.getInstance().inventorySaleDilemmaNoRect, "Don't Sell", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);

                //if user clicked no to sell
                if (GUI.Button(ScreenFitter.getInstance().inventorySaleDilemmaNoRect, string.Empty, GUIStyle.none) || (selectPressed && (currentButton == 10)))
                {
                    if (MenuInputManager.physicalControlsActive)
                    {
                        currentButton = 0;
                        shop.currentButton = 0;
                    }
                    clickSoundPlayer.audio.Play();
                    showingSaleDilemma = false;
                }
            }
            else
            {
                //the item is marked as not sellable.
                GUI.Label(ScreenFitter.getInstance().inventorySaleDilemmaQuantityRect,"This item cannot be sold.", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);

                //DRAWING OK BUTTON
                GUI.DrawTexture(ScreenFitter.getInstance().inventorySaleDilemmaOKRect,tabTextureBlack);
				GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventorySaleDilemmaOKRect), tabTextureWhite);
                GUI.Label(ScreenFitter.getInstance().inventorySaleDilemmaOKRect, "OK", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
                // OK reuses index 14, the quantity-arrow slot, since this branch has no arrows.
                if (GUI.Button(ScreenFitter.getInstance().inventorySaleDilemmaOKRect, string.Empty, GUIStyle.none) || (selectPressed && (currentButton == 14)))
                {
                    if (MenuInputManager.physicalControlsActive)
                    {
                        currentButton = 0;
                        shop.currentButton = 0;
                    }
                    clickSoundPlayer.audio.Play();
                    showingSaleDilemma = false;
                }
            }
        }
        else
        {
            //DRAWING PREVIOUS BUTTON
            GUI.DrawTexture(ScreenFitter.getInstance().inventoryPreviousPageButtonRect, tabTextureBlack);
			// The previous-page button uses index itemsPerPage-1, which is 2.
			GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventoryPreviousPageButtonRect), buttons[itemsPerPage - 1].GetCurrentTexture(currentButton));
            GUI.DrawTexture(ScreenFitter.getInstance().inventoryPreviousPageButtonRect, previousButtonTexture);

            if (GUI.Button(ScreenFitter.getInstance().inventoryPreviousPageButtonRect, string.Empty, GUIStyle.none) || (selectPressed && (currentButton == (itemsPerPage - 1))))
            {
                clickSoundPlayer.audio.Play();
                OnPreviousPageClick();
            }

            //DRAWING NEXT BUTTON
            GUI.DrawTexture(ScreenFitter.getInstance().inventoryNextPageButtonRect, tabTextureBlack);
			GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventoryNextPageButtonRect), buttons[itemsPerPage*2].GetCurrentTexture(currentButton));
            GUI.DrawTexture(ScreenFitter.getInstance().inventoryNextPageButtonRect, nextButtonTexture);

            if (GUI.Button(ScreenFitter.getInstance().inventoryNextPageButtonRect, string.Empty, GUIStyle.none) || (selectPressed && (currentButton == (itemsPerPage * 2))))
            {
                clickSoundPlayer.audio.Play();
                OnNextPageClick();
            }

            // i walks global item indices; i - currentPage*itemsPerPage gives the row 0 to 2, and
            // adding itemsPerPage gives its button index 3 to 5. The loop stops early on a partial
            // last page.
            for (int i = (currentPage * itemsPerPage); i < (currentPage * itemsPerPage) + itemsPerPage; i++)
            {
                if (i >= items.Count)
                    break;

                GUI.DrawTexture(ScreenFitter.getInstance().inventoryItemButtonRects[i - (currentPage * itemsPerPage)],tabTextureBlack);
				GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventoryItemButtonRects[i - (currentPage * itemsPerPage)]), buttons[(i - (currentPage * itemsPerPage)) + itemsPerPage].GetCurrentTexture(currentButton));
                GUI.Label(ScreenFitter.getInstance().inventoryItemButtonRects[i - (currentPage * itemsPerPage)], items[i].description + " x " + (items[i].quantity.ToString()), GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);

                // Rows act as buttons only when the sale option is on; otherwise they are display
                // only.
                if (showSaleOption)
                {
                    //if we've clicked (and haven't clicked yet for sale dilemma), or we've selected and pressed select and we're not currently trying to sell (and thus have pressed it already)
                    if (GUI.Button(ScreenFitter.getInstance().inventoryItemButtonRects[i - (currentPage * itemsPerPage)], string.Empty, GUIStyle.none) || ((selectPressed && (currentButton == (i - (currentPage * itemsPerPage)) + itemsPerPage)) && !showingSaleDilemma))
                    {
                        // Clears stale arrow presses so the dialog does not change the quantity on
                        // its first pass, then moves focus to the arrows under physical controls.
                        leftPressed = false;
                        rightPressed = false;
                        if (MenuInputManager.physicalControlsActive)
                        {
                            currentButton = 14;
                            shop.currentButton = 14;
                        }
                        clickSoundPlayer.audio.Play();
                        // The !showingSaleDilemma check above keeps later rows in this same pass
                        // from replacing this choice.
                        currentSellingItem = i;
                        currentSellingQuantity = 1;
                        showingSaleDilemma = true;
                    }
                }
            }

            //DRAWING PAGE TEXT
            GUI.DrawTexture(ScreenFitter.getInstance().inventoryItemButtonRects[itemsPerPage], tabTextureBlack);
			GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventoryItemButtonRects[itemsPerPage]), tabTextureWhite);
            // With no items totalPages is 0, so the label shows "Page 1 of 1" rather than "of 0".
            GUI.Label(ScreenFitter.getInstance().inventoryItemButtonRects[itemsPerPage], "Page " + (currentPage + 1) + " of " + ((totalPages == 0) ? "1" : totalPages.ToString()),GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
        }
    }

    /// <summary>
    /// Ceiling of the count over three: 7 items give 3 pages, 3 give 1, and 0 give 0.
    /// </summary>
    static int totalPages
    {
        get { return (int)Math.Ceiling((double)items.Count / itemsPerPage); }
    }

    /// <summary>
    /// With no items the page stays put; otherwise moving back from page 0 lands on the last page.
    /// </summary>
    static void OnPreviousPageClick()
    {
        if (totalPages > 0)
        {
            currentPage--;
            if (currentPage < 0) //wrap around to the last page
                currentPage = totalPages - 1;
        }
    }

    /// <summary>
    /// With 0 pages the increment is undone at once, since 1 &gt;= 0 resets the page to 0.
    /// </summary>
    static void OnNextPageClick()
    {
        currentPage++;
        if (currentPage >= totalPages) //wrap around to the first page
            currentPage = 0;
    }

    /// <summary>
    /// Adds count to the first pending stack whose description matches exactly, or appends a new
    /// stack.
    /// </summary>
    public static void AddPendingItem(string description, int count)
    {
        for (int i = 0; i < pendingItems.Count; i++)
        {
            if (pendingItems[i].description == description)
            {
                pendingItems[i].quantity += count;
                return;
            }
        }

        InventoryItem newItem = new InventoryItem(description, count);
        pendingItems.Add(newItem);
    }

    /// <summary>
    /// Same merge rule as AddPendingItem, but on items; a new stack takes its unit value from
    /// InventoryDictionary when it is constructed.
    /// </summary>
    public static void AddItem(string description, int count)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].description == description)
            {
                items[i].quantity += count;
                return;
            }
        }

        InventoryItem newItem = new InventoryItem(description, count);
        items.Add(newItem);
    }

    /// <summary>
    /// HasItem with 1 screens out missing stacks and stacks at 0 or below, so those return 0 before
    /// the second scan.
    /// </summary>
    public static int GetQuantityOfItem(string description)
    {
        if (!HasItem(description, 1))
            return 0;

        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].description == description)
            {
                return items[i].quantity;
            }
        }

        return 0;
    }

    /// <summary>
    /// Only the first entry with a matching description is checked; a shortfall there returns false
    /// without looking further.
    /// </summary>
    public static bool HasItem(string description, int count)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].description == description)
            {
                if (items[i].quantity >= count)
                    return true;
                else
                    return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Changes nothing when the item is missing or short. Example: removing 5 from a stack of 5
    /// drops the entry, and if that leaves 3 items while on page 1, totalPages becomes 1 and the
    /// page snaps back to 0.
    /// </summary>
    public static bool RemoveItem(string description, int count)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].description == description)
            {
                if (items[i].quantity >= count)
                {
                    items[i].quantity -= count;
                    if (items[i].quantity == 0)
                        items.Remove(items[i]);
                    if (currentPage >= totalPages) //the last page may have gone
                        currentPage = Math.Max(0, totalPages - 1);
                    return true;
                }
                else
                {
                    return false;
                }

            }

        }

        return false;
    }

    /// <summary>
    /// Replaces the list rather than clearing it, so any reference held to the old list keeps its
    /// contents.
    /// </summary>
    public static void ClearPendingItems()
    {
        pendingItems = new List<InventoryItem>();
    }

    /// <summary>
    /// Pending stays filled afterwards; calling this twice without ClearPendingItems in between
    /// adds the same quantities again.
    /// </summary>
    public static void AddPendingItemsToTotal()
    {
        for (int i = 0; i < pendingItems.Count; i++)
        {
            Inventory.AddItem(pendingItems[i].description, pendingItems[i].quantity);
        }
    }

    /// <summary>
    /// Writes the count plus one description and quantity pair per index. Keys left by a longer
    /// earlier save stay in PlayerPrefs, but Load ignores them because it reads only up to the
    /// count.
    /// </summary>
    public static void Save()
    {
        PlayerPrefs.SetInt("Inventory_TotalItems", items.Count);

        for (int i = 0; i < items.Count; i++)
        {
            PlayerPrefs.SetString("Inventory_ItemIDAt_" + i, items[i].description);
            PlayerPrefs.SetInt("Inventory_ItemQtyAt_" + i, items[i].quantity);
        }
    }

    /// <summary>
    /// Goes through AddItem, so loaded stacks merge into whatever items already holds and take
    /// fresh values from InventoryDictionary. With no saved count the loop runs zero times.
    /// </summary>
    public static void Load()
    {
        int totalItems = PlayerPrefs.GetInt("Inventory_TotalItems", 0);

        for (int i = 0; i < totalItems; i++)
        {
            Inventory.AddItem(PlayerPrefs.GetString("Inventory_ItemIDAt_" + i),
                              PlayerPrefs.GetInt("Inventory_ItemQtyAt_" + i));
        }
    }
}

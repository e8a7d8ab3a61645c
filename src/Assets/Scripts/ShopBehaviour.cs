/*
 * Runs the shop screen. Start loads ShopSettings, textures and a fixed table of navigable buttons.
 * Update moves a focus index through that table from directional input. OnGUI draws whichever of
 * three modes guiState selects and reacts to taps or to select on the focused entry. The buy tab
 * pages through ShopSettings records three at a time, while the sell tab hands drawing to the
 * static Inventory, which this class feeds each frame with the shared table, focus and input
 * flags. Done or back saves ShopSettings and asks parent to leave.
 */
using System;
using UnityEngine;

public class ShopBehaviour : MonoBehaviour {
	
	/// <summary>
	/// Holds the index into shopItemRecords that is awaiting confirmation. handleShopItemTap sets
	/// it, and the purchase dialog and handlePurchaseDilemmaYes read it.
	/// </summary>
	private int currentProspectiveItem;
	/// <summary>
	/// These are the values of guiState: normal menu, purchase confirmation and insufficient-funds
	/// notice. OnGUI draws exactly one of them per pass.
	/// </summary>
	private static int SHOW_NORMAL_MENU = 0;
	private static int SHOW_PURCHASE_DILEMMA = 1;
	private static int SHOW_INSUFFICIENT_FUNDS = 2;
	private int guiState = SHOW_NORMAL_MENU;
	
	private GUIStyle guiStyle;
	private GUIStyle bigStyle;
	private Font font;
	private Font bigFont;
	private SceneFadeManager fadeManager;
	private long lastTime;
	private long totalTimeElapsed;
	private bool showBuyItems = true;
	private int currentPage = 0;
	/// <summary>
	/// The buy tab draws three slot buttons (entries 3 to 5), and
	/// inventoryItemButtonRects[itemsPerPage] holds the page label, so this value and the layout
	/// rects must agree.
	/// </summary>
	private int itemsPerPage = 3;
	private int totalPages;
	private bool transitioning = false;

	public RPGSceneManager parent;

	private Texture2D selectedTitleBacking;
	private Texture2D unSelectedTitleBacking;
	private Texture2D doneButtonBacking;
	private Texture2D coinsReadoutBacking;
	
	private Texture2D previousButtonTexture;
	private Texture2D nextButtonTexture;
	public Texture2D backgroundTexture;
	
	public Texture2D tabTextureWhite;
	public Texture2D tabTextureBlack;
	public Texture2D tabTextureYellow;
	public Texture2D tabTextureBlue;
	public Texture2D tabTextureGrey;

	/// <summary>
	/// The navigation table is indexed by entry: 0 Buy tab, 1 Sell tab, 2 previous page, 3 to 5
	/// item slots, 6 next page, 7 Done, 9 and 10 YES and NO, 11 OK. Entries 8, 12 and 13 are not
	/// drawn here and serve as the touch-mode resting focus.
	/// </summary>
	private MenuButtonRecord[] buttons;
	/// <summary>
	/// This is the index into buttons of the focused entry. It is also copied into Inventory so
	/// both tabs share one focus.
	/// </summary>
	public int currentButton = 8;
	private MenuButtonRecord[] currentButtons;
	private MenuButtonRecord[] shopButtons;
	private MenuButtonRecord[] inventoryButtons;

	void Start () {
		if (PlatformSettings.showingAd) {
			PlatformSettings.showingAd = false;
		}
		Inventory.shop = this;
		
		AdManager.SetupForFollowAdOnly();

		ShopSettings.getInstance().load();
		
		fadeManager = new SceneFadeManager();
		
		previousButtonTexture = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/InventoryPreviousBtn")) as Texture2D;
		nextButtonTexture = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/InventoryNextBtn")) as Texture2D;
		selectedTitleBacking = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/InventoryTitleTab")) as Texture2D;
		unSelectedTitleBacking = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/InventoryNonSelTab")) as Texture2D;
		coinsReadoutBacking = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/InventoryCoinTab")) as Texture2D;
		
		tabTextureWhite = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/WhiteTab")) as Texture2D;
		tabTextureBlack = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/BlackTab")) as Texture2D;
		tabTextureYellow = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/YellowTab")) as Texture2D;
		tabTextureGrey = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/GreyTab")) as Texture2D;
		tabTextureBlue = UnityEngine.Object.Instantiate(Resources.Load("RPGAssets/BlueTab")) as Texture2D;
		
		guiStyle = new GUIStyle();
		guiStyle.normal.textColor = new Color(255, 255, 255);
		guiStyle.alignment = TextAnchor.MiddleCenter;
		guiStyle.font = font;
		
		bigStyle = new GUIStyle();
		bigStyle.normal.textColor = new Color(255, 255, 255);
		bigStyle.alignment = TextAnchor.MiddleCenter;
		bigStyle.font = bigFont;
		
		ScoreKeeper.score = 0;
		
		currentPage = 0;
		// Rounds up so a partial last page still counts; for example, 7 items at 3 per page give 3
		// pages.
		totalPages = (int) Math.Ceiling((double) ShopSettings.TOTAL_SHOP_ITEMS / itemsPerPage);
		transitioning = false;
		
		// Each record's first argument matches its position in the array. Update and OnGUI index
		// this array by currentButton, so entries must stay in that order.
		buttons = new MenuButtonRecord[] {
			//The title buttons
			new MenuButtonRecord(0, 7, 3, 1, 1, tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey),
			new MenuButtonRecord(1, 7, 3, 0, 0, tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey),
			new MenuButtonRecord(2, 0, 7, 6, 3, tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey),
			new MenuButtonRecord(3, 0, 4, 2, 6, tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey),
			new MenuButtonRecord(4, 3, 5, 2, 6, tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey),
			new MenuButtonRecord(5, 4, 7, 2, 6, tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey),
			new MenuButtonRecord(6, 1, 7, 3, 2, tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey),
			new MenuButtonRecord(7, 5, 0, 0, 1, tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey),
			
			new MenuButtonRecord(8, 0, 0, 0, 0, tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey),
			
			new MenuButtonRecord(9, 14, 14, 10, 10, tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey),
			
			new MenuButtonRecord(10, 14, 14, 9, 9, tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey),
			
			new MenuButtonRecord(11, 11, 11, 11, 11, tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey),
			new MenuButtonRecord(12, 9, 9, 9, 9, tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey),
			
			new MenuButtonRecord(13, 11, 11, 11, 11, tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey),
			
			new MenuButtonRecord(14, 10, 9, 14, 14, tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey),
		};
		
		// With a controller, focus starts on the Buy tab and the highlight flags mark it as the
		// chosen tab. With touch, focus rests on entry 8, which is never drawn.
		if (MenuInputManager.physicalControlsActive) {
			currentButton = 0;
			if (MenuInputManager.physicalControlsActive) {
				buttons[0].highlighted = true;
				buttons[1].deHighlighted = true;
				buttons[1].highlighted = false;
				buttons[0].deHighlighted = false;
			}
		} else {
			currentButton = 8;
		}
		
		guiState = SHOW_NORMAL_MENU;
		
		lastTime = System.DateTime.Now.Ticks;
	}
	
	void Update () {
		ScreenFitter.getInstance().updateCalculations();
		
		long myTime = System.DateTime.Now.Ticks;
		long delta = myTime - lastTime;
		
		lastTime = myTime;
		
		// Polls input once per frame. The directional flags read below and the selectPressed flag
		// read in OnGUI both come from this call.
		MenuInputManager.Update();
		
		// Up follows the entry's neighbour, then on the buy tab falls back past slots with no
		// record on this page. The checks run 5, 4, 3, so one press can skip several and end on
		// the Buy tab. For example, with 7 items on page index 2, slot 3 shows record 6 and slots
		// 4 and 5 would need records 7 and 8, so landing on 5 falls to 4 and then to 3.
		if (MenuInputManager.upPressed) {
			currentButton = buttons[currentButton].nextButtonOnUp;
			if (showBuyItems) {
				if (currentButton == 5 && (currentPage * itemsPerPage + 2) >= ShopSettings.getInstance().shopItemRecords.Length) {
					currentButton = 4;
				}
				if (currentButton == 4 && (currentPage * itemsPerPage + 1) >= ShopSettings.getInstance().shopItemRecords.Length) {
					currentButton = 3;
				}
				if (currentButton == 3 && (currentPage * itemsPerPage) >= ShopSettings.getInstance().shopItemRecords.Length) {
					currentButton = 0;
				}
			} else {
				// On the sell tab, Inventory corrects the target for its own layout; the argument
				// is true for up and false for down.
				currentButton = Inventory.CorrectButtonIndex(currentButton, true);
			}
			Inventory.currentButton = currentButton;
		}
		// Down sends any empty slot straight to Done (entry 7). Slot indices rise down the page,
		// so every slot below an empty one is empty too.
		if (MenuInputManager.downPressed) {
			currentButton = buttons[currentButton].nextButtonOnDown;
			if (showBuyItems) {
				if (currentButton == 3 && (currentPage * itemsPerPage) >= ShopSettings.getInstance().shopItemRecords.Length) {
					currentButton = 7;
				}
				if (currentButton == 4 && (currentPage * itemsPerPage + 1) >= ShopSettings.getInstance().shopItemRecords.Length) {
					currentButton = 7;
				}
				if (currentButton == 5 && (currentPage * itemsPerPage + 2) >= ShopSettings.getInstance().shopItemRecords.Length) {
					currentButton = 7;
				}
			} else {
				currentButton = Inventory.CorrectButtonIndex(currentButton, false);
			}
			Inventory.currentButton = currentButton;
		}
		// Left and right are passed to Inventory as per-frame flags and are cleared on frames
		// without the press, so Inventory sees each press for one frame only.
		if (MenuInputManager.leftPressed) {
			Inventory.leftPressed = true;
			currentButton = buttons[currentButton].nextButtonOnLeft;
			Inventory.currentButton = currentButton;
		} else {
			Inventory.leftPressed = false;
		}
		if (MenuInputManager.rightPressed) {
			Inventory.rightPressed = true;
			currentButton = buttons[currentButton].nextButtonOnRight;
			Inventory.currentButton = currentButton;
		} else {
			Inventory.rightPressed = false;
		}
	}
	
	/// <summary>
	/// Clamps at the last page; with 3 pages, repeated presses stop at index 2.
	/// </summary>
	private void nextPage() {
		currentPage++;
		if (currentPage >= totalPages) {
			currentPage = totalPages - 1;
		}
	}
	
	private void previousPage() {
		currentPage--;
		if (currentPage < 0) {
			currentPage = 0;
		}
	}
	
	/// <summary>
	/// Locked items ignore taps, and owned items toggle active. Unowned items open the confirmation
	/// when playerMoney covers the price (an exact match is enough) and the funds notice otherwise.
	/// Focus moves to that dialog's button for a controller, or to a non-drawn entry for touch.
	/// </summary>
	private void handleShopItemTap(int tappedIndex) {
		if (ShopSettings.getInstance().shopItemRecords[tappedIndex].locked) {
			return;
		}
		if (ShopSettings.getInstance().shopItemRecords[tappedIndex].purchased) {
			ShopSettings.getInstance().shopItemRecords[tappedIndex].active = !ShopSettings.getInstance().shopItemRecords[tappedIndex].active;
		} else {
			if (ShopSettings.getInstance().shopItemRecords[tappedIndex].price > ShopSettings.getInstance().playerMoney) {
				guiState = SHOW_INSUFFICIENT_FUNDS;
				if (MenuInputManager.physicalControlsActive) {
					currentButton = 11;
				} else {
					currentButton = 13;
				}
			} else {
				currentProspectiveItem = tappedIndex;
				guiState = SHOW_PURCHASE_DILEMMA;
				if (MenuInputManager.physicalControlsActive) {
					currentButton = 9;
				} else {
					currentButton = 12;
				}
			}
		}
	}
	
	/// <summary>
	/// Marks the item owned and active, deducts its price, and unlocks the record whose index
	/// unlockOnPurchase names, so that index must lie within shopItemRecords. Nothing is saved
	/// here; the Done handler saves ShopSettings.
	/// </summary>
	private void handlePurchaseDilemmaYes() {
		ShopSettings.getInstance().shopItemRecords[currentProspectiveItem].purchased = true;
		ShopSettings.getInstance().shopItemRecords[currentProspectiveItem].active = true;
		ShopSettings.getInstance().playerMoney -= ShopSettings.getInstance().shopItemRecords[currentProspectiveItem].price;
		ShopSettings.getInstance().shopItemRecords[ShopSettings.getInstance().shopItemRecords[currentProspectiveItem].unlockOnPurchase].locked = false;
		// A controller returns to the Buy tab. Touch parks focus on entry 9, which the normal menu
		// does not draw.
		guiState = SHOW_NORMAL_MENU;
		if (MenuInputManager.physicalControlsActive) {
			currentButton = 0;
		} else {
			currentButton = 9;
		}
	}
	
	private void handlePurchaseDilemmaNo() {
		guiState = SHOW_NORMAL_MENU;
		if (MenuInputManager.physicalControlsActive) {
			currentButton = 0;
		} else {
			currentButton = 9;
		}
	}
	
	private void handlePurchaseDeniedOK() {
		guiState = SHOW_NORMAL_MENU;
		if (MenuInputManager.physicalControlsActive) {
			currentButton = 0;
		} else {
			currentButton = 9;
		}
	}
	
	/// <summary>
	/// Lock is checked before ownership, so a locked item shows LOCKED even if it is flagged
	/// purchased. Otherwise the line shows the price until the item is bought, then ON or OFF.
	/// </summary>
	private string getItemStatusString(int itemIndex) {
		if (ShopSettings.getInstance().shopItemRecords[itemIndex].locked) {
			return "LOCKED";
		}
		if (!ShopSettings.getInstance().shopItemRecords[itemIndex].purchased) {
			return ShopSettings.getInstance().shopItemRecords[itemIndex].price + " CREDITS";
		}
		if (ShopSettings.getInstance().shopItemRecords[itemIndex].active) {
			return "ON";
		}
		return "OFF";
	}
	
	public void OnGUI() {
		// Read once so every button check in this pass sees the same select state.
		bool selectPressed = MenuInputManager.selectPressed;
		
		// Inventory keeps static state, so this class refreshes its context, focus, table and
		// select flag on every pass before Inventory.OnGUI draws the sell tab with them.
		Inventory.fromShop = true;
		Inventory.fromQuestLog = false;
		Inventory.currentButton = currentButton;
		Inventory.buttons = buttons;
		Inventory.selectPressed = selectPressed;

		// Layout units come from screen height. At a height of 600, padding is about 10,
		// innerWidth about 780 and innerHeight about 55; these size the dialog buttons.
		float currentHeight = Screen.height * 0.666667f * 0.025f;
		
		float padding = Screen.height * 0.666667f * 0.025f;
		float yRegister = padding;
		
		float innerWidth = (Screen.height * (4f / 3f)) - padding * 2;
		float innerHeight = (Screen.height * 0.666667f - padding * 7) / 6;
		
		if (backgroundTexture != null) {
			GUI.DrawTexture(ScreenFitter.getInstance().RPGBGRect, backgroundTexture, ScaleMode.ScaleAndCrop, true, 0);
		}
		
		if (guiState == SHOW_NORMAL_MENU) {
			GUI.DrawTexture(ScreenFitter.getInstance().questTitleButtonRect, tabTextureBlack);
			GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().questTitleButtonRect), buttons[0].GetCurrentTexture(currentButton), ScaleMode.StretchToFill);
			GUI.DrawTexture(ScreenFitter.getInstance().inventoryTitleButtonRect, tabTextureBlack);
			GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventoryTitleButtonRect), buttons[1].GetCurrentTexture(currentButton), ScaleMode.StretchToFill);
			
			GUI.Label(ScreenFitter.getInstance().questTitleButtonRect, "Buy Items", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
			GUI.Label(ScreenFitter.getInstance().inventoryTitleButtonRect, "Sell Items", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
			
			// GUI.Button is true on the pass that handles a click, and the select check lets a
			// controller trigger the focused entry the same way. The highlight flags keep the
			// chosen tab marked for controllers.
			if (GUI.Button(ScreenFitter.getInstance().questTitleButtonRect, string.Empty, GUIStyle.none) || (selectPressed && currentButton == 0)) {
				showBuyItems = true;
				if (MenuInputManager.physicalControlsActive) {
					buttons[0].highlighted = true;
					buttons[1].deHighlighted = true;
					buttons[1].highlighted = false;
					buttons[0].deHighlighted = false;
				}
			}
			if (GUI.Button(ScreenFitter.getInstance().inventoryTitleButtonRect, string.Empty, GUIStyle.none) || (selectPressed && currentButton == 1)) {
				showBuyItems = false;
				if (MenuInputManager.physicalControlsActive) {
					buttons[0].highlighted = false;
					buttons[1].deHighlighted = false;
					buttons[1].highlighted = true;
					buttons[0].deHighlighted = true;
				}
			}
			
			// Each slot draws only when its record index, currentPage*3 plus the slot offset,
			// exists, which matches the skip rules in Update.
			if (showBuyItems) {
				currentHeight += padding + innerHeight;
				if ((currentPage * itemsPerPage) < ShopSettings.getInstance().shopItemRecords.Length) {
					GUI.DrawTexture(ScreenFitter.getInstance().inventoryItemButtonRects[0], tabTextureBlack);
					GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventoryItemButtonRects[0]), buttons[3].GetCurrentTexture(currentButton), ScaleMode.StretchToFill);
					if (GUI.Button(ScreenFitter.getInstance().inventoryItemButtonRects[0], ShopSettings.getInstance().shopItemRecords[currentPage * itemsPerPage].title + "\n" + getItemStatusString(currentPage * itemsPerPage), GlobalStyles.getInstance().buttonStyles[GlobalStyles.MEDIUM]) || (selectPressed && currentButton == 3)) {
						handleShopItemTap(currentPage * itemsPerPage);
					}
				}
				currentHeight += padding + innerHeight;
				
				if ((currentPage * itemsPerPage + 1) < ShopSettings.getInstance().shopItemRecords.Length) {
					GUI.DrawTexture(ScreenFitter.getInstance().inventoryItemButtonRects[1], tabTextureBlack);
					GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventoryItemButtonRects[1]), buttons[4].GetCurrentTexture(currentButton), ScaleMode.StretchToFill);
					if (GUI.Button(ScreenFitter.getInstance().inventoryItemButtonRects[1], ShopSettings.getInstance().shopItemRecords[currentPage * itemsPerPage + 1].title + "\n" + getItemStatusString(currentPage * itemsPerPage + 1), GlobalStyles.getInstance().buttonStyles[GlobalStyles.MEDIUM]) || (selectPressed && currentButton == 4)) {
						handleShopItemTap(currentPage * itemsPerPage + 1);
					}
				}
				currentHeight += padding + innerHeight;
				
				if ((currentPage * itemsPerPage + 2) < ShopSettings.getInstance().shopItemRecords.Length) {
					GUI.DrawTexture(ScreenFitter.getInstance().inventoryItemButtonRects[2], tabTextureBlack);
					GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventoryItemButtonRects[2]), buttons[5].GetCurrentTexture(currentButton), ScaleMode.StretchToFill);
					if (GUI.Button(ScreenFitter.getInstance().inventoryItemButtonRects[2], ShopSettings.getInstance().shopItemRecords[currentPage * itemsPerPage + 2].title + "\n" + getItemStatusString(currentPage * itemsPerPage + 2), GlobalStyles.getInstance().buttonStyles[GlobalStyles.MEDIUM]) || (selectPressed && currentButton == 5)) {
						handleShopItemTap(currentPage * itemsPerPage + 2);
					}
				}
				
				currentHeight += padding + innerHeight;
				// The page buttons layer the tab backing, a state texture from entry 2 or 6 and
				// the arrow image, then add an invisible button over the same rect to catch taps.
				GUI.DrawTexture(ScreenFitter.getInstance().inventoryPreviousPageButtonRect, tabTextureBlack);
				GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventoryPreviousPageButtonRect), buttons[2].GetCurrentTexture(currentButton), ScaleMode.StretchToFill);
				GUI.DrawTexture(ScreenFitter.getInstance().inventoryPreviousPageButtonRect, previousButtonTexture, ScaleMode.ScaleAndCrop);
				if (GUI.Button(ScreenFitter.getInstance().inventoryPreviousPageButtonRect, string.Empty, GUIStyle.none) || (selectPressed && currentButton == 2)) {
					previousPage();
				}
				GUI.DrawTexture(ScreenFitter.getInstance().inventoryNextPageButtonRect, tabTextureBlack);
				GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventoryNextPageButtonRect), buttons[6].GetCurrentTexture(currentButton), ScaleMode.StretchToFill);
				GUI.DrawTexture(ScreenFitter.getInstance().inventoryNextPageButtonRect, nextButtonTexture, ScaleMode.ScaleAndCrop);
				if (GUI.Button(ScreenFitter.getInstance().inventoryNextPageButtonRect, string.Empty, GUIStyle.none) || (selectPressed && currentButton == 6)) {
					nextPage();
				}
				
				// The rect after the last item slot holds the page label, shown one-based, for
				// example Page 1 OF 3.
				GUI.DrawTexture(ScreenFitter.getInstance().inventoryItemButtonRects[itemsPerPage], tabTextureBlack);
				GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventoryItemButtonRects[itemsPerPage]), tabTextureWhite, ScaleMode.StretchToFill);
				GUI.Label(ScreenFitter.getInstance().inventoryItemButtonRects[itemsPerPage], "Page " + (currentPage + 1) + " OF " + totalPages, GlobalStyles.getInstance().blackStyles[GlobalStyles.MEDIUM]);
				
				
				currentHeight += padding + innerHeight;
			} else {
				// On the sell tab, Inventory draws and handles its own items with the sale option
				// enabled.
				Inventory.showSaleOption = true;
				Inventory.OnGUI();
			}
			
			//Done tab
			GUI.DrawTexture(ScreenFitter.getInstance().inventoryDoneButtonRect, tabTextureBlack);
			GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventoryDoneButtonRect), buttons[7].GetCurrentTexture(currentButton), ScaleMode.StretchToFill);
			GUI.Label(ScreenFitter.getInstance().inventoryDoneButtonRect, "Done", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
			// A back press also leaves. ShopSettings is saved before LeaveShop so purchases and
			// toggles persist.
			if (GUI.Button(ScreenFitter.getInstance().inventoryDoneButtonRect, string.Empty, GUIStyle.none) || (selectPressed && currentButton == 7) || MenuInputManager.backPressed) {
				ShopSettings.getInstance().save();
				parent.LeaveShop();
			}
			
			//Coins Readout
			GUI.DrawTexture(ScreenFitter.getInstance().inventoryCoinsReadoutRect, tabTextureBlack);
			GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventoryCoinsReadoutRect), tabTextureWhite, ScaleMode.StretchToFill);
			GUI.Label(ScreenFitter.getInstance().inventoryCoinsReadoutRect, "Credits: " + ShopSettings.getInstance().playerMoney, GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
		} else if (guiState == SHOW_PURCHASE_DILEMMA) {
			GUI.DrawTexture(ScreenFitter.getInstance().inventorySaleDilemmaRect, tabTextureBlack);
			GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventorySaleDilemmaRect), tabTextureWhite, ScaleMode.StretchToFill);
			GUI.Label(new Rect(0, Screen.height * 0.1f, Screen.width, Screen.height * 0.66667f), ShopSettings.getInstance().shopItemRecords[currentProspectiveItem].title + "\n\n" + ShopSettings.getInstance().shopItemRecords[currentProspectiveItem].description + "\n\nDO YOU WANT TO PURCHASE\n" + ShopSettings.getInstance().shopItemRecords[currentProspectiveItem].title + "\nFOR " + ShopSettings.getInstance().shopItemRecords[currentProspectiveItem].price + " CREDITS?", GlobalStyles.getInstance().blackStyles[GlobalStyles.MEDIUM]);
			// YES and NO are each (innerWidth - padding) / 2 wide, and NO starts (innerWidth +
			// padding) / 2 to the right, leaving one padding of gap. With innerWidth 780 and
			// padding 10, each is 385 wide and the offset is 395.
			GUI.DrawTexture(new Rect(padding + ScreenFitter.getInstance().borderWidth, (Screen.height * 0.66667f) - (innerHeight + padding), (innerWidth - padding) / 2, innerHeight), tabTextureBlack);
			GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(new Rect(padding + ScreenFitter.getInstance().borderWidth, (Screen.height * 0.66667f) - (innerHeight + padding), (innerWidth - padding) / 2, innerHeight)), buttons[9].GetCurrentTexture(currentButton), ScaleMode.StretchToFill);
			if (GUI.Button(new Rect(padding + ScreenFitter.getInstance().borderWidth, (Screen.height * 0.66667f) - (innerHeight + padding), (innerWidth - padding) / 2, innerHeight), "YES", GlobalStyles.getInstance().buttonStyles[GlobalStyles.MEDIUM_LARGE]) || (selectPressed && currentButton == 9)) {
				handlePurchaseDilemmaYes();
			}
			GUI.DrawTexture(new Rect(padding + ScreenFitter.getInstance().borderWidth + (innerWidth + padding) / 2, (Screen.height * 0.66667f) - (innerHeight + padding), (innerWidth - padding) / 2, innerHeight), tabTextureBlack);
			GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(new Rect(padding + ScreenFitter.getInstance().borderWidth + (innerWidth + padding) / 2, (Screen.height * 0.66667f) - (innerHeight + padding), (innerWidth - padding) / 2, innerHeight)), buttons[10].GetCurrentTexture(currentButton), ScaleMode.StretchToFill);
			if (GUI.Button(new Rect(padding + ScreenFitter.getInstance().borderWidth + (innerWidth + padding) / 2, (Screen.height * 0.66667f) - (innerHeight + padding), (innerWidth - padding) / 2, innerHeight), "NO", GlobalStyles.getInstance().buttonStyles[GlobalStyles.MEDIUM_LARGE]) || (selectPressed && currentButton == 10)) {
				handlePurchaseDilemmaNo();
			}
		}
		else if (guiState == SHOW_INSUFFICIENT_FUNDS) {
			// The funds notice has a single full-width OK button that returns to the normal menu
			// without changing money or items.
			GUI.DrawTexture(ScreenFitter.getInstance().inventorySaleDilemmaRect, tabTextureBlack);
			GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventorySaleDilemmaRect), tabTextureWhite, ScaleMode.StretchToFill);
			GUI.Label(new Rect(0, Screen.height * 0.1f, Screen.width, Screen.height * 0.66667f), "SORRY, YOU DON'T HAVE\nENOUGH MONEY FOR THIS", GlobalStyles.getInstance().blackStyles[GlobalStyles.MEDIUM]);
			GUI.DrawTexture(new Rect(padding + ScreenFitter.getInstance().borderWidth, (Screen.height * 0.66667f) - (innerHeight + padding), innerWidth, innerHeight), tabTextureBlack);
			GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(new Rect(padding + ScreenFitter.getInstance().borderWidth, (Screen.height * 0.66667f) - (innerHeight + padding), innerWidth, innerHeight)), buttons[11].GetCurrentTexture(currentButton), ScaleMode.StretchToFill);
			if (GUI.Button(new Rect(padding + ScreenFitter.getInstance().borderWidth, (Screen.height * 0.66667f) - (innerHeight + padding), innerWidth, innerHeight), "OK", GlobalStyles.getInstance().buttonStyles[GlobalStyles.MEDIUM_LARGE]) || (selectPressed && currentButton == 11)) {
				handlePurchaseDeniedOK();
			}
		}
		
		// Called after the shop UI so anything it draws lands on top. The veil then covers the
		// whole screen, but only while veilAlpha is above zero.
		AdManager.OnGUI();

		if (fadeManager != null && fadeManager.veilAlpha > 0)
		{
			GUI.Label(new Rect(0,0,Screen.width, Screen.height), string.Empty, fadeManager.veilStyle);
		}
	}

}

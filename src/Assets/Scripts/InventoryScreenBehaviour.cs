/*
 * Runs a combined quest log and inventory screen with two title tabs, a Done button and a credits
 * readout, driven by mouse clicks or by directional menu input. Start loads the tab textures,
 * builds one 15-entry navigation table and hands that same array to the static Inventory and
 * QuestLog, so all three read and change one set of button records. Each frame Update moves
 * currentButton through the table on directional presses and lets the visible panel correct the
 * result, while OnGUI pushes currentButton and the select state into both panels, draws the tabs
 * and delegates the body to whichever panel showingQuests picks. Done or back hands control to
 * parent.LeaveInventory.
 */
using UnityEngine;

public class InventoryScreenBehaviour : MonoBehaviour {
  
  private Texture2D selectedTitleBacking;
	private Texture2D unSelectedTitleBacking;
	private Texture2D doneButtonBacking;
	private Texture2D coinsReadoutBacking;
  private Texture2D previousButtonTexture;
	private Texture2D nextButtonTexture;
  private Texture2D tabTextureWhite;
  private Texture2D tabTextureBlack;
  private Texture2D tabTextureYellow;
	private Texture2D tabTextureBlue;
	private Texture2D tabTextureGrey;
  public RPGSceneManager parent;
  public Texture2D backgroundTexture;
  private MenuButtonRecord[] buttons;
  /// <summary>
  /// True means QuestLog draws the body, and Update uses QuestLog.CorrectButtonIndex; false
  /// switches both to Inventory and turns on the left/right clamp around entries 3 to 5.
  /// </summary>
  private bool showingQuests = true;
	
  /// <summary>
  /// Index into buttons. Entry 8 points to 0 in all four directions, so the first directional press
  /// from the starting value lands on the quests tab.
  /// </summary>
  public int currentButton = 8;

  // Use this for initialization
  void Start () {
    // Marks the inventory as opened from the quest log rather than a shop, and gives QuestLog a
    // reference back to this screen.
    Inventory.fromShop = false;
    Inventory.fromQuestLog = true;
    QuestLog.inventoryScreen = this;
    
    tabTextureWhite = Instantiate( Resources.Load("RPGAssets/WhiteTab"))as Texture2D;
    tabTextureBlack = Instantiate( Resources.Load("RPGAssets/BlackTab") ) as Texture2D;
    tabTextureYellow = Instantiate( Resources.Load("RPGAssets/YellowTab") ) as Texture2D;
    tabTextureBlue = Instantiate( Resources.Load("RPGAssets/BlueTab") ) as Texture2D;
    tabTextureGrey = Instantiate( Resources.Load("RPGAssets/GreyTab") ) as Texture2D;
    this.selectedTitleBacking = Instantiate( Resources.Load("RPGAssets/InventoryTitleTab")) as Texture2D;
		this.unSelectedTitleBacking = Instantiate( Resources.Load("RPGAssets/InventoryNonSelTab")) as Texture2D;
		this.coinsReadoutBacking = Instantiate( Resources.Load("RPGAssets/InventoryCoinTab")) as Texture2D;
    
    // Each record is built with its own array index first, then four neighbour indices that Update
    // reads as nextButtonOnUp/Down/Left/Right, then four textures that GetCurrentTexture chooses
    // between.
    buttons = new MenuButtonRecord[15];
    
    buttons[0] = new MenuButtonRecord( 0, 7, 
        3, 1, 1, 
        tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey );
 
    buttons[1] = new MenuButtonRecord( 1, 7, 
        3, 0, 0, 
        tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey );
        
    buttons[2] = new MenuButtonRecord( 2, 0, 
        7, 6, 3, 
        tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey );
        
    buttons[3] = new MenuButtonRecord( 3, 0, 
        4, 2, 6, 
        tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey );
        
    buttons[4] = new MenuButtonRecord( 4, 3, 
        5, 2, 6, 
        tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey );
        
    buttons[5] = new MenuButtonRecord( 5, 4, 
        7, 2, 6, 
        tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey );
    
    buttons[6] = new MenuButtonRecord( 6, 1, 
        7, 3, 2, 
        tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey );
       
    buttons[7] = new MenuButtonRecord( 7, 5, 
        0, 0, 1, 
        tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey );
        
    buttons[8] = new MenuButtonRecord( 8, 0, 
        0, 0, 0, 
        tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey );
        
    buttons[9] = new MenuButtonRecord( 9, 14, 
        14, 10, 10, 
        tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey );
        
    buttons[10] = new MenuButtonRecord( 10, 14, 
        14, 9, 9, 
        tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey );
        
    // Entry 11 names itself in every direction, so from 11 only the panel's CorrectButtonIndex on
    // up or down can move the selection; entry 13 leads to 11, and entry 12 leads to 9.
    buttons[11] = new MenuButtonRecord( 11, 11, 
        11, 11, 11, 
        tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey );
        
    buttons[12] = new MenuButtonRecord( 12, 9, 
        9, 9, 9, 
        tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey );
        
    buttons[13] = new MenuButtonRecord( 13, 11, 
        11, 11, 11, 
        tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey );
    
    buttons[14] = new MenuButtonRecord( 14, 10, 
        9, 14, 14, 
        tabTextureBlue, tabTextureWhite, tabTextureYellow, tabTextureGrey );

    // With physical controls the selection starts on the quests tab rather than on entry 8.
    if( MenuInputManager.physicalControlsActive ){
      currentButton = 0;
    }
    
    // Both panels get this same array object, so highlight flags set below are seen by them too.
    Inventory.buttons = buttons;
    QuestLog.buttons = buttons;
    
  }
  
  void OnGUI(){

    // Read once so every check in this pass uses the same value.
    bool selectPressed = MenuInputManager.selectPressed;
    Inventory.currentButton = currentButton;
    QuestLog.currentButton = currentButton;
   
    Inventory.selectPressed = selectPressed;
    QuestLog.selectPressed = selectPressed;
   
    if(this.backgroundTexture != null){
      GUI.DrawTexture(ScreenFitter.getInstance().RPGBGRect,backgroundTexture, ScaleMode.ScaleToFit, true, 0f);
    }
    
    // Selling is never offered from this screen.
    Inventory.showSaleOption = false;

    // Each tab is a black outer rectangle with the state texture drawn into the inner rectangle on
    // top, which leaves a black border.
    GUI.DrawTexture( ScreenFitter.getInstance().questTitleButtonRect, tabTextureBlack, ScaleMode.StretchToFill );
    GUI.DrawTexture( ScreenFitter.getInstance().inventoryTitleButtonRect, tabTextureBlack, ScaleMode.StretchToFill );

    GUI.DrawTexture( GUIHelper.InnerTabRectFromOuter( ScreenFitter.getInstance().questTitleButtonRect), buttons[ 0 ].GetCurrentTexture( currentButton ), ScaleMode.StretchToFill);
    GUI.DrawTexture( GUIHelper.InnerTabRectFromOuter( ScreenFitter.getInstance().inventoryTitleButtonRect), buttons[ 1 ].GetCurrentTexture( currentButton), ScaleMode.StretchToFill);
	  
    // The body is drawn before the tab labels and invisible buttons, so those stay on top of it.
    if( showingQuests ) {
		    QuestLog.OnGUI();
    } else {
		    Inventory.OnGUI ();
    }
    
    GUI.Label(ScreenFitter.getInstance().questTitleButtonRect,"Quests", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
	  GUI.Label(ScreenFitter.getInstance().inventoryTitleButtonRect,"Inventory", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
      
    // An invisible button covers the tab; a click, or select while index 0 is current, shows
    // quests. The highlighted and deHighlighted flags are set as opposite pairs, so the two tabs
    // always show opposite states.
    if( GUI.Button(ScreenFitter.getInstance().questTitleButtonRect, string.Empty, GUIStyle.none ) || ( currentButton == 0 && selectPressed )){
      showingQuests = true;
      buttons[ 0 ].highlighted = true;
      buttons[ 0 ].deHighlighted = false;
      buttons[ 1 ].highlighted = false;
      buttons[ 1 ].deHighlighted = true;
    }
      
    if( GUI.Button(ScreenFitter.getInstance().inventoryTitleButtonRect, string.Empty, GUIStyle.none ) || ( currentButton == 1 && selectPressed )){
      showingQuests = false;
      buttons[ 0 ].highlighted = false;
      buttons[ 0 ].deHighlighted = true;
      buttons[ 1 ].highlighted = true;
      buttons[ 1 ].deHighlighted = false;
    }
    
    
    GUI.DrawTexture( ScreenFitter.getInstance().inventoryDoneButtonRect, tabTextureBlack, ScaleMode.StretchToFill );
    GUI.DrawTexture( GUIHelper.InnerTabRectFromOuter( ScreenFitter.getInstance().inventoryDoneButtonRect), buttons[ 7 ].GetCurrentTexture( currentButton) , ScaleMode.StretchToFill);
    GUI.Label(ScreenFitter.getInstance().inventoryDoneButtonRect,"Done", GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
    
    // The back input leaves the screen whatever button is current.
    if( GUI.Button(ScreenFitter.getInstance().inventoryDoneButtonRect, string.Empty, GUIStyle.none ) || (( currentButton == 7 && selectPressed) || MenuInputManager.backPressed) ){
      parent.LeaveInventory();
    }
		
    GUI.DrawTexture(ScreenFitter.getInstance().inventoryCoinsReadoutRect, tabTextureBlack, ScaleMode.StretchToFill);
	  GUI.DrawTexture(GUIHelper.InnerTabRectFromOuter(ScreenFitter.getInstance().inventoryCoinsReadoutRect), tabTextureWhite, ScaleMode.StretchToFill);
	  // The credits figure is read from ShopSettings each pass, so it follows changes made
	  // elsewhere.
	  GUI.Label(ScreenFitter.getInstance().inventoryCoinsReadoutRect ,"Credits: " + ShopSettings.getInstance().playerMoney.ToString(), GlobalStyles.getInstance().normalStyles[GlobalStyles.MEDIUM]);
  
  }
  
  void Update(){

    // Input is polled first so the pressed flags read below belong to this frame.
    MenuInputManager.Update();
   
    if( MenuInputManager.upPressed ){
      // The table gives the raw neighbour; the visible panel may then replace it, with true for up
      // and false for down.
      currentButton = buttons[ currentButton ].nextButtonOnUp;
      if(showingQuests){
        currentButton = QuestLog.CorrectButtonIndex( currentButton, true );
      } else {
        currentButton = Inventory.CorrectButtonIndex( currentButton , true );
      }
      // Only Inventory is updated here; QuestLog gets the new index at the start of the next
      // OnGUI.
      Inventory.currentButton = currentButton;
    }
   
    if( MenuInputManager.downPressed  ){
      currentButton = buttons[ currentButton ].nextButtonOnDown;
      if(showingQuests){
        currentButton = QuestLog.CorrectButtonIndex( currentButton , false);
      } else {
        currentButton = Inventory.CorrectButtonIndex( currentButton, false );
      }
      Inventory.currentButton = currentButton;
    }
   
    if( MenuInputManager.leftPressed ){
      // Mirrored to Inventory every frame and cleared when not pressed, so Inventory sees a flag
      // that lasts one frame.
      Inventory.leftPressed = true;
      currentButton = buttons[ currentButton ].nextButtonOnLeft;
      // In the inventory view, moving left onto any of entries 3 to 5 lands on 2 instead.
      if ((!showingQuests) && (currentButton >= 3) && (currentButton <= 5)){
        currentButton = 2;
      }
      Inventory.currentButton = currentButton;
    } else {
      Inventory.leftPressed = false;
    }
    
    if( MenuInputManager.rightPressed ){
      Inventory.rightPressed = true;
      currentButton = buttons[ currentButton ].nextButtonOnRight;
      // Likewise, moving right onto 3, 4 or 5 in the inventory view lands on 6.
      if ((!showingQuests) && (currentButton >= 3) && (currentButton <= 5)){
        currentButton = 6;
      }
      Inventory.currentButton = currentButton;
    } else {
      Inventory.rightPressed = false;
    }
  } 
}

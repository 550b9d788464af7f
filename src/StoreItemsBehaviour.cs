/*
 * Runs the store's item list. Show empties and rebuilds a grid of rows from the savegame's
 * equipment and upgrades, and UpdateCoins places the coin total and its icon. Tapping a row leads
 * to AskPurchaseItem, which shows either a not-enough-coins message or a confirm box and keeps the
 * row in purchaseItem. The Yes button then calls PurchaseItem, which charges coins, raises the
 * item's count, saves and redraws that one row through UpdateItem. The platform type decides
 * whether the more-coins buttons exist and whether upgrades are listed. Switching between the play
 * screen, this panel and the coin store goes through the shared Globals.sp.menuAdminBehavior.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Norvitia;

/// <summary>
/// This class handles everything for store items
/// </summary>
public class StoreItemsBehaviour : MonoBehaviour
{
	#region Public members
	
	/// <summary>
	/// Sprite names for each level pip: the upgraded sprite for levels already bought, the
	/// not-upgraded one for the rest.
	/// </summary>
	public const string SPRITE_LEVEL_UPGRADED = "store-item-upgraded";
	public const string SPRITE_LEVEL_NOTUPGRADED = "store-item-notupgraded";
	
	/// <summary>
	/// Parent of every row; DestroyList empties it and BuildList fills it again.
	/// </summary>
	public UIGrid       TheGrid;
	public UILabel      LabelPengs;
	public UIDraggablePanel DraggablePanelStoreItems;
	
	public StoreCoinsBehaviour TheStoreCoinsBehaviour;
	
	public GameObject   PrefabStoreItemCategory;
	public GameObject   PrefabStoreItem;
	
	/// <summary>
	/// Set to false by ButtonClickMoreCoins when the coin store opens over this panel.
	/// </summary>
	public bool shouldShow;
	
	public UILabel 		LabelMessageBox;
	public GameObject   PanelMessageBox;
	public UILabel 		LabelMessage;
	public GameObject   PanelMessage;
	
	public UISprite     SpriteCoin;
	
	/// <summary>
	/// Set true when the confirm box is shown and false when either of its buttons closes it.
	/// </summary>
	public bool         showingMessageBox;
	/// <summary>
	/// Set true when the message panel is shown and false when OK or More Coins closes it.
	/// </summary>
	public bool         showingMessage;
	
	/// <summary>
	/// The row waiting for confirmation. AskPurchaseItem stores it and ButtonMessageBoxYes buys it.
	/// </summary>
	public StoreItemsItem purchaseItem;
	
	public GameObject GoButtonMoreCoins;
	public GameObject GoPanelMessageButtonOK;
	public GameObject GoPanelMessageButtonMoreCoins;
	
	#endregion
	
	#region Private members
	
	/// <summary>
	/// Running index for naming children "Item-000", "Item-001" and so on. Categories and items
	/// share it, so the names follow build order. BuildList resets it.
	/// </summary>
	private int addedItemsCount;	
	#endregion
	
	private void Awake()
	{
		// On Nook, Samsung and PC the more-coins buttons are removed. The OK button is moved to x
		// = 0, keeping its y and z, so it sits centred when it is left alone in the message panel.
		if(NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Nook || 
		   NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Samsung ||
		   NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.PC)
		{
			Destroy(GoButtonMoreCoins);
			GoPanelMessageButtonOK.transform.localPosition = new Vector3(0, GoPanelMessageButtonOK.transform.localPosition.y, GoPanelMessageButtonOK.transform.localPosition.z);
			Destroy(GoPanelMessageButtonMoreCoins);
		}
	}
	
	/// <summary>
	/// The user has tapped the back button
	/// </summary>
	public void ButtonClickBack()
	{
		// Ignored while the coin store is active, so Back cannot close this panel underneath it.
		if(Globals.sp.menuAdminBehavior.TransformPanelStoreCoins.gameObject.active == true)
		{
			return;
		}
		
		// The play screen is activated first and its selected items are refreshed, because
		// PurchaseItem may have put new equipment into a slot. This panel then slides to the
		// hidden position over 0.5 s with BackIn easing.
		Globals.sp.playScreenBehavior.shouldShow = true;
		NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.gameObject, true);		

		Globals.sp.playScreenBehavior.UpdateSelectedItems();
		
		Globals.sp.menuAdminBehavior.ClosePanel(Globals.sp.menuAdminBehavior.TransformPanelStoreItems, 
												Globals.sp.menuAdminBehavior.positionHidden,
												0.0f, 0.5f, EaseType.BackIn);
		
		NGUITools.SetActive(Globals.sp.playScreenBehavior.ButtonBack, true);

		Globals.sp.audioManager.PlayWindowIn();
	}
	
	
	public void ButtonClickMoreCoins()
	{
		// Three guards: nothing happens if the play screen is active, if the coin store is already
		// open, or if this panel is not active and resting at x = 0, y = 0, as while it is still
		// moving in or out.
		if(Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.gameObject.active == true)
		{
			return;
		}
		
		if(Globals.sp.menuAdminBehavior.TransformPanelStoreCoins.gameObject.active == true)
		{
			return;
		}
		
		if(Globals.sp.menuAdminBehavior.TransformPanelStoreItems.localPosition.x != 0.0f ||
		   Globals.sp.menuAdminBehavior.TransformPanelStoreItems.localPosition.y != 0.0f ||
		   Globals.sp.menuAdminBehavior.TransformPanelStoreItems.gameObject.active != true)
		{
			return;
		}
		
		shouldShow = false;
		NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelStoreCoins.gameObject, true);		

		// The coin panel is snapped to the hidden position, keeping its own z, before it animates
		// to the shown position over 1 s with BackOut. Its Show then fills it.
		Globals.sp.menuAdminBehavior.TransformPanelStoreCoins.localPosition = kTools.sp.GetVector3WithCustomZ(Globals.sp.menuAdminBehavior.positionHidden, Globals.sp.menuAdminBehavior.TransformPanelStoreCoins.localPosition.z);
		Globals.sp.menuAdminBehavior.ShowPanel(Globals.sp.menuAdminBehavior.TransformPanelStoreCoins, 
												Globals.sp.menuAdminBehavior.positionShown, 
												0.0f, 1f, EaseType.BackOut);
		TheStoreCoinsBehaviour.Show();

		Globals.sp.audioManager.PlayWindowIn();
	}
	
	/// <summary>
	/// Shows the panel for items
	/// </summary>
	public void Show()
	{
		// SpringPanel components left from an earlier show are removed, so stale springs stop
		// moving the list. A fresh spring is added after the rebuild.
		SpringPanel[] springs = DraggablePanelStoreItems.GetComponents<SpringPanel>();
		if(springs != null)
		{
			foreach(SpringPanel spring in springs)
			{
				Destroy(spring);
			}
		}
		
		// Both popups are hidden so a reopened store never shows a leftover message.
		NGUITools.SetActive(PanelMessageBox, false);
		NGUITools.SetActive(PanelMessage, false);
		
		// The list is always rebuilt from the savegame, so counts, prices and levels are current
		// on every show.
		DestroyList();
		BuildList();
		
		UpdateCoins();

		// The new spring scrolls the list to local (0, 185), keeping the current z, so every show
		// starts at the same scroll position.
		SpringPanel newSpring = DraggablePanelStoreItems.gameObject.AddComponent(typeof(SpringPanel)) as SpringPanel;
        newSpring.target = new Vector3(0, 185, DraggablePanelStoreItems.gameObject.transform.localPosition.z);
        newSpring.enabled = true;
		
		// The visited flag is written and saved only once. Later shows skip the save.
		if(Globals.sp.options.visitedShop == false)
		{
			Globals.sp.options.visitedShop = true;
			Globals.sp.options.Save();
		}
	}
	
	public void UpdateClosedStoreCoins()
	{
		UpdateCoins();
	}
	
	public void UpdateCoins()
	{
		// The format adds group separators and the final 0 keeps zero visible, e.g. 1234567 gives
		// "1,234,567" and 0 gives "0". The coin icon goes right of the label at label x + half its
		// scaled width + 30: label at x 100, relative width 4, scale 20 gives 100 + 40 + 30 = 170.
		LabelPengs.text = Globals.sp.options.pengs.ToString("###,###,###0").Trim();
		Vector3 coinPosition = SpriteCoin.cachedTransform.localPosition;
		SpriteCoin.cachedTransform.localPosition = new Vector3(LabelPengs.cachedTransform.localPosition.x + 
																		(LabelPengs.relativeSize.x * LabelPengs.cachedTransform.localScale.x / 2.0f) + 30, 
																		coinPosition.y, coinPosition.z);
	}
	
	/// <summary>
	/// Redraws one existing row after a purchase. For equipment only the uses count changes. For an
	/// upgrade, level is its count and it is maxed when count &gt;= numLevels - 1. With numLevels 4
	/// and count 3 it shows the last description and sprite and "PURCHASED". With count 1 it shows
	/// description[1] and price p[1].
	/// </summary>
	public void UpdateItem(StoreItemsItem theItem, Equipment equipment, Upgrade upgrade)
	{
		if(equipment != null)
		{
			theItem.LabelUses.text = "USES: " + equipment.count;
		}
		else if(upgrade != null)
		{
			int level = upgrade.count;
			bool isMaxed = level >= upgrade.numLevels - 1;
			theItem.LabelDescription.text = (isMaxed == true) ? upgrade.description[upgrade.description.Length - 1].ToUpper() : upgrade.description[level].ToUpper();
			theItem.LabelPrice.text = (isMaxed == true) ? "PURCHASED" : upgrade.p[level].ToString("###,###,###0").Trim();
			theItem.SpriteIcon.spriteName = (isMaxed == true) ? upgrade.spriteName[upgrade.spriteName.Length - 1] : upgrade.spriteName[level];
			theItem.SpriteIcon.MakePixelPerfect();
						
			// The pip array is whichever SpritesUpgrades field AddItemsUpgrades left non-null,
			// checked in 1, 2, 3 order. Pips below count are drawn as upgraded, e.g. count 2 with
			// three pips fills the first two.
			UISlicedSprite[] theSprites = null;
			if(theItem.SpritesUpgrades1 != null)
			{
				theSprites = theItem.SpritesUpgrades1;
			}
			else if(theItem.SpritesUpgrades2 != null)
			{
				theSprites = theItem.SpritesUpgrades2;
			}
			else if(theItem.SpritesUpgrades3 != null)
			{
				theSprites = theItem.SpritesUpgrades3;
			}
			
			for(int i = 0; i < theSprites.Length; i++)
			{
				if(i < upgrade.count)
				{
					theSprites[i].spriteName = SPRITE_LEVEL_UPGRADED;
				}
				else
				{
					theSprites[i].spriteName = SPRITE_LEVEL_NOTUPGRADED;
				}
				theSprites[i].MakePixelPerfect();
			}
		}
	}
	
	/// <summary>
	/// Builds the list.
	/// </summary>
	public void BuildList()
	{		
		// The counter is reset so names start again at Item-000.
		addedItemsCount = 0;
		
		AddCategory("SINGLE USE ITEMS");
		AddItemsEquipment();
		
		// Upgrades are listed on every platform except Nook and Samsung; PC still gets them.
		if(NorvitiaPlatform.platformType != NorvitiaPlatform.PlatformType.Nook &&
		   NorvitiaPlatform.platformType != NorvitiaPlatform.PlatformType.Samsung)
		{
			AddCategory("PERMANENT UPGRADES");
			AddItemsUpgrades();
		}
		
		// Asks the grid to lay out the new children.
		TheGrid.repositionNow = true;
	}
	
	/// <summary>
	/// Adds the category.
	/// </summary>
	public void AddCategory(string title)
	{ 
		// The header row is added like an item row: named from the shared counter and placed at z
		// = -1.
		GameObject go = NGUITools.AddChild (TheGrid.gameObject, PrefabStoreItemCategory);
		go.name = "Item-" + addedItemsCount.ToString().PadLeft(3, '0');
		addedItemsCount++;
		
		StoreItemsCategory sic = go.GetComponent<StoreItemsCategory>();
		sic.LabelHeader.text = title;
		go.transform.localPosition = new Vector3(0, 0, -1);
	}
	
	public void AddItemsEquipment()
	{
		// One row per equipment entry. The uses label stays visible, and the description width of
		// 526 leaves room for that column.
		foreach(Equipment e in Globals.sp.savegame.addonManager.equipment)
		{
			GameObject go = NGUITools.AddChild (TheGrid.gameObject, PrefabStoreItem);
			go.name = "Item-" + addedItemsCount.ToString().PadLeft(3, '0');
			addedItemsCount++;
			
			StoreItemsItem sii = go.GetComponent<StoreItemsItem>();			
			sii.ItemID   = e.id;
			sii.LabelUses.text = "USES: " + e.count;
			sii.LabelUses.gameObject.active = true;
			sii.LabelDescription.lineWidth = 526;
			sii.LabelDescription.text = e.description;
			sii.LabelPrice.text = e.p.ToString("###,###,###0").Trim();
			sii.SpriteIcon.spriteName = e.spriteName;
			sii.SpriteIcon.MakePixelPerfect();
			
			// All three pip groups are destroyed and their fields nulled, since equipment has no
			// levels.
			Destroy(sii.ParentUpgrades1);
			Destroy(sii.ParentUpgrades2);
			Destroy(sii.ParentUpgrades3);
			sii.ParentUpgrades1 = null;
			sii.ParentUpgrades2 = null;
			sii.ParentUpgrades3 = null;
			
			go.transform.localPosition = new Vector3(0, 0, -1);
		}
	}
	
	public void AddItemsUpgrades()
	{
		foreach(Upgrade u in Globals.sp.savegame.addonManager.upgrades)
		{
			// One row per upgrade. The uses label and the column separator are removed, and the
			// description gets the wider 700 width.
			GameObject go = NGUITools.AddChild (TheGrid.gameObject, PrefabStoreItem);
			go.name = "Item-" + addedItemsCount.ToString().PadLeft(3, '0');
			addedItemsCount++;
			
			StoreItemsItem sii = go.GetComponent<StoreItemsItem>();			
			sii.ItemID   = u.id;
			Destroy(sii.LabelUses.gameObject);
			sii.LabelUses = null;
			
			int level = u.count;
			bool isMaxed = level >= u.numLevels - 1;
			sii.LabelDescription.lineWidth = 700;
			sii.LabelDescription.text = (isMaxed == true) ? u.description[u.description.Length - 1] : u.description[level];
			sii.LabelPrice.text = (isMaxed == true) ? "PURCHASED" : u.p[level].ToString("###,###,###0").Trim();
			sii.SpriteIcon.spriteName = (isMaxed == true) ? u.spriteName[u.spriteName.Length - 1] : u.spriteName[level];
			sii.SpriteIcon.MakePixelPerfect();
			
			Destroy(sii.SpriteColumnSeparator);
			sii.SpriteColumnSeparator = null;
			
			UISlicedSprite[] theSprites = null;
			// numLevels - 1 chooses a group of 1, 2 or 3 pips. For example numLevels 3 gives case
			// 2, which keeps SpritesUpgrades2. The other two groups are destroyed and their fields
			// nulled, so UpdateItem later finds only the kept one. Any other value leaves
			// theSprites null and no pips are drawn.
			switch(u.numLevels - 1)
			{
			case 1:
				theSprites = sii.SpritesUpgrades1;
				Destroy(sii.ParentUpgrades2);
				Destroy(sii.ParentUpgrades3);
				sii.ParentUpgrades2 = null;
				sii.SpritesUpgrades2 = null;
				sii.ParentUpgrades3 = null;
				sii.SpritesUpgrades3 = null;
				break;
				
			case 2:
				theSprites = sii.SpritesUpgrades2;
				Destroy(sii.ParentUpgrades1);
				Destroy(sii.ParentUpgrades3);
				sii.ParentUpgrades1 = null;
				sii.SpritesUpgrades1 = null;
				sii.ParentUpgrades3 = null;
				sii.SpritesUpgrades3 = null;
				break;
				
			case 3:
				theSprites = sii.SpritesUpgrades3;
				Destroy(sii.ParentUpgrades1);
				Destroy(sii.ParentUpgrades2);
				sii.ParentUpgrades1 = null;
				sii.SpritesUpgrades1 = null;
				sii.ParentUpgrades2 = null;
				sii.SpritesUpgrades2 = null;
				break;
			}
			
			if(theSprites != null)
			{
				for(int i = 0; i < theSprites.Length; i++)
				{
					if(i < level)
					{
						theSprites[i].spriteName = SPRITE_LEVEL_UPGRADED;
					}
					else
					{
						theSprites[i].spriteName = SPRITE_LEVEL_NOTUPGRADED;
					}
					theSprites[i].MakePixelPerfect();
				}
			}
			
			go.transform.localPosition = new Vector3(0, 0, -1);
		}
	}
	
	/// <summary>
	/// Destroys the list.  (Destroys all children within the grid)
	/// </summary>
	public void DestroyList()
	{
		// Destroy takes effect only at the end of the frame, so the child count does not shrink
		// during the loop and every child is reached by index.
		Transform tr = TheGrid.transform;		
		for (int i = 0; i < tr.GetChildCount(); ++i)
		{
			Destroy(tr.GetChild(i).gameObject);
		}
	}
	
	public void AskPurchaseItem(StoreItemsItem theItem)
	{
		// ItemID is parsed as both kinds, and an equipment match wins. A maxed upgrade returns
		// without any popup.
		Equipment.Type typeEquipment = Equipment.GetTypeFromString(theItem.ItemID);
		Upgrade.Type typeUpgrade = Upgrade.GetTypeFromString(theItem.ItemID);
		
		Equipment equipment = null;
		Upgrade   upgrade   = null;
		
		string itemName = string.Empty;
		int price = 0;
		
		if(typeEquipment != Equipment.Type.None) 
		{
			equipment = Globals.sp.savegame.addonManager.GetEquipment(typeEquipment);
			
			itemName = equipment.name;
			price = equipment.p;
		}
		else if(typeUpgrade != Upgrade.Type.None)
		{
			upgrade = Globals.sp.savegame.addonManager.GetUpgrade(typeUpgrade);
			bool isMaxed = upgrade.count >= upgrade.numLevels - 1;
			if(isMaxed == false)
			{
				itemName = upgrade.name;
				price = upgrade.p[upgrade.count];
			}
			else
			{
				return;
			}
		}
		
		// When coins are short, the message panel opens. Platforms whose more-coins button was
		// removed in Awake get text without the hint. The bracketed hex codes are NGUI colour tags
		// that switch between yellow and white.
		if(Globals.sp.options.pengs < price)
		{
			if(NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Nook ||
			   NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Samsung ||
			   NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.PC)
			{
				LabelMessage.text = "NOT ENOUGH COINS.";
			}
			else
			{
				LabelMessage.text = "NOT ENOUGH COINS.\n\nTAP '[FFFF00]MORE COINS[FFFFFF]' TO BUY SOME!";
			}
			showingMessage = true;
			NGUITools.SetActive(PanelMessage, true);
		}
		else
		{
			// For example, price 1500 gives "FOR 1,500 COINS?".
			LabelMessageBox.text = "PURCHASE '[FFFF00]" + itemName + "[FFFFFF]'\nFOR [FFFF00]" + price.ToString("###,###,###0").Trim() + " [FFFFFF]COINS?";
			purchaseItem = theItem;
			showingMessageBox = true;
			NGUITools.SetActive(PanelMessageBox, true);
		}
	}
	
	#region on screen messages
	
	// ok
	public void ButtonMessageOK()
	{
		showingMessage = false;
		NGUITools.SetActive(PanelMessage, false);
	}
	
	// more coins
	public void ButtonMessageMoreCoins()
	{
		showingMessage = false;
		NGUITools.SetActive(PanelMessage, false);
		// The message is closed first, and ButtonClickMoreCoins's guards still decide whether the
		// coin store opens.
		ButtonClickMoreCoins();
	}
	
	public void ButtonMessageBoxYes()
	{
		showingMessageBox = false;
		NGUITools.SetActive(PanelMessageBox, false);
		// PurchaseItem checks the coin balance again at confirmation time.
		PurchaseItem(purchaseItem);
	}
	
	public void ButtonMessageBoxNo()
	{
		showingMessageBox = false;
		NGUITools.SetActive(PanelMessageBox, false);
	}
	#endregion	
	
	/// <summary>
	/// Buys an item
	/// </summary>
	public void PurchaseItem(StoreItemsItem theItem)
	{
		// Only set when coins are actually deducted. The analytics event at the end depends on it.
		bool purchased = false;
		
		Equipment.Type typeEquipment = Equipment.GetTypeFromString(theItem.ItemID);
		Upgrade.Type typeUpgrade = Upgrade.GetTypeFromString(theItem.ItemID);
		
		Equipment equipment = null;
		Upgrade   upgrade   = null;
		
		if(typeEquipment != Equipment.Type.None) 
		{
			equipment = Globals.sp.savegame.addonManager.GetEquipment(typeEquipment);
			// Equipment: count goes up by one, the price is deducted and added to the spent total,
			// and per-type bought flags are set.
			if(Globals.sp.options.pengs >= equipment.p)
			{
				Debug.Log("Purchasing item '" + theItem.ItemID + "'");
				
				purchased = true;
				equipment.count++;
				Globals.sp.options.pengs -= equipment.p;
				Globals.sp.savegame.allGameStats.spent += equipment.p;

				if(equipment.type == Equipment.Type.FasterTrains)
				{
					Globals.sp.savegame.allGameStats.hasBoughtFastertrains = true;
				}
				if(equipment.type == Equipment.Type.ZBomb)
				{
					Globals.sp.savegame.allGameStats.hasBoughtZombieBomb = true;
				}
				if(equipment.type == Equipment.Type.StartupPowerup)
				{
					Globals.sp.savegame.allGameStats.hasBoughtStartupPowerup = true;
				}

				// A newly bought item that is not already selected goes into slot 0, otherwise
				// slot 1. Slot 2 is used only when the EquipmentSlot upgrade is at level 1 or
				// higher. If no slot is free, the item is not selected.
				if(Globals.sp.savegame.addonManager.selectionManager.IsSelected(typeEquipment) == false)
				{
					if(Globals.sp.savegame.addonManager.selectionManager.selected[0] == Equipment.Type.None)
					{
						Globals.sp.savegame.addonManager.SelectEquipment(0, typeEquipment);
					}
					else if(Globals.sp.savegame.addonManager.selectionManager.selected[1] == Equipment.Type.None)
					{
						Globals.sp.savegame.addonManager.SelectEquipment(1, typeEquipment);
					}
					else
					{
						if(Globals.sp.savegame.addonManager.GetUpgradeLevel(Upgrade.Type.EquipmentSlot) >= 1 &&
						   Globals.sp.savegame.addonManager.selectionManager.selected[2] == Equipment.Type.None)
						{
							Globals.sp.savegame.addonManager.SelectEquipment(2, typeEquipment);
						}
					}
				}
			}
		}
		else if(typeUpgrade != Upgrade.Type.None)
		{
			upgrade = Globals.sp.savegame.addonManager.GetUpgrade(typeUpgrade);
			bool isMaxed = upgrade.count >= upgrade.numLevels - 1;
			if(isMaxed == false)
			{
				// The price is read at the current count before count++ runs, so a level-0 upgrade
				// charges p[0] and then becomes count 1.
				if(Globals.sp.options.pengs >= upgrade.p[upgrade.count])
				{
					Debug.Log("Purchasing item '" + theItem.ItemID + "'");
					
					purchased = true;
					Globals.sp.options.pengs -= upgrade.p[upgrade.count];
					Globals.sp.savegame.allGameStats.spent += upgrade.p[upgrade.count];
					upgrade.count++;
				}
			}
			// The add-on data is saved for any upgrade tap, bought or not.
			Globals.sp.savegame.addonManager.Save();
		}
		
		// The row refresh, coin label, buy sound, savegame save and achievement check run even
		// when nothing was bought.
		UpdateItem(theItem, equipment, upgrade);
		UpdateCoins();
		
		Globals.sp.audioManager.PlayShopBuy();
		Globals.sp.savegame.Save(false);
		Globals.sp.adminBehavior.CheckAchievementSpent();
		
		// The analytics event is logged only for a real purchase, and only on GooglePlay through
		// FlurryAndroid.
		if(purchased == true)
		{
			Dictionary<string, string> purchaseParamters = new Dictionary<string, string>();
			purchaseParamters.Add("Item", theItem.ItemID);
			if(NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.GooglePlay)
			{
				FlurryAndroid.logEvent("Purchased Item", purchaseParamters);
			}
		}
	}
}

using UnityEngine;
using Norvitia;

/// <summary>
/// This class handles a single item in the list on theStore item screen
/// </summary>
public class StoreItemsItem : MonoBehaviour
{
	public string ItemID = string.Empty;
	
	public UILabel      LabelDescription;
	public UILabel      LabelPrice;
	public UILabel      LabelUses;
	public UISprite     SpriteIcon;
	
	public UITiledSprite SpriteColumnSeparator;
	
	public GameObject ParentUpgrades3;
	public GameObject ParentUpgrades2;
	public GameObject ParentUpgrades1;
	public UISlicedSprite[] SpritesUpgrades3;
	public UISlicedSprite[] SpritesUpgrades2;
	public UISlicedSprite[] SpritesUpgrades1;
	
	public void ButtonClick()
	{
		// Taps count only while the description label is visible, so rows clipped out of the
		// scroll panel do not open a purchase.
		if(LabelDescription.visibleFlag != 0)
		{
			Globals.sp.playScreenBehavior.TheStoreItemsBehaviour.AskPurchaseItem(this);
		}
	}
	
}

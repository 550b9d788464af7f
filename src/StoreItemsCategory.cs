using UnityEngine;

/// <summary>
/// This class handles a category header in the list on the store item screen
/// </summary>
public class StoreItemsCategory : MonoBehaviour
{	
	public UILabel      LabelHeader;
	
}

/*
 * Forwards each menu button click to the matching method on the menu admin reached through
 * Globals.sp; the class holds no state of its own and adds no logic between the button and the
 * admin.
 */
using UnityEngine;

public class ButtonManagerBehavior : MonoBehaviour 
{
	public void ClickPlay ()
	{
        Norvitia.Globals.sp.menuAdminBehavior.ClickedPlay();       
	}

	public void ClickOptions ()
	{
		Norvitia.Globals.sp.menuAdminBehavior.ClickedOptions();  
	}

	public void ClickBack ()
	{
        Norvitia.Globals.sp.menuAdminBehavior.ClickedBack();  
	}

	public void ClickFacebookLink ()
	{
		Norvitia.Globals.sp.menuAdminBehavior.ClickFacebookLink();
	}

	public void ClickCreditsBack ()
	{
		Norvitia.Globals.sp.menuAdminBehavior.ClickCreditsBack();
	}

	public void ClickHelp ()
	{
		Norvitia.Globals.sp.menuAdminBehavior.ClickedHelp();  
	}

	public void ClickHelpBack ()
	{
		Norvitia.Globals.sp.menuAdminBehavior.ClickHelpBack();
	}

	public void ClickMoreGames()
	{
		Norvitia.Globals.sp.menuAdminBehavior.ClickMoreGames();
	}
}

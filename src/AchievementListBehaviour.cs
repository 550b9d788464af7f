/*
 * Drives the achievements screen. Show refreshes the achievement states and builds one list row
 * per achievement the first time. It then updates every row's text, icon, completed marker and
 * sort name, and springs the scroll panel back. Each Achievement keeps references to its row
 * objects (goListItem, LabelDescription, goObtained), so UpdateList relies on BuildList having
 * run, which hasBuilt ensures. Hide returns to the play screen and slides the panel out, and
 * OnHideFinished then deactivates it.
 */
using UnityEngine;
using Norvitia;

public class AchievementListBehaviour : MonoBehaviour
{
    public UIGrid ListAchievements;
    public UIDraggablePanel PanelListAchievements;
    public GameObject PrefabAchievementItem;

    public GameObject GoButtonGameCenter;
    public GameObject GoButtonGameCircle;

    public bool hasBuilt;

    private void Awake()
    {
        NGUITools.SetActive(GoButtonGameCircle, false);
        NGUITools.SetActive(GoButtonGameCenter, false);

        // Only Amazon keeps a platform button, the GameCircle one; on every other platform both
        // are destroyed, so neither can be reactivated later.
        if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Amazon)
        {
            NGUITools.SetActive(GoButtonGameCircle, true);
            Destroy(GoButtonGameCenter);
        }
        else
        {
            Destroy(GoButtonGameCircle);
            Destroy(GoButtonGameCenter);
        }
    }

    //called when the achievements list is about to pop up
    private void BuildList()
    {
        GameObject go;
        Transform t;
        // Dereferences a.ach, so each achievement's ach must already be assigned, as SetupAchs
        // does, or this loop throws.
        foreach (AlsaLix.Achievement a in Globals.sp.achievementManager.db.achievements)
        {
            go = NGUITools.AddChild(ListAchievements.gameObject, PrefabAchievementItem);
            t = go.transform;
            a.goListItem = go;
            string progressDescription = string.Empty;
            // A target of zero means the achievement has no counter, so no progress line is added.
            // The format groups thousands, so 1234567 of 2000000 prints as 1,234,567 / 2,000,000
            // in a culture that uses commas.
            if (a.ach.target != 0)
            {
                progressDescription = "\nPROGRESS: " + a.ach.GetCurrentProgress().ToString("###,###,###,###0").Trim() + " / " + a.ach.target.ToString("###,###,###,###0").Trim();
            }

            a.LabelDescription = t.FindChild("LabelDescription").GetComponent<UILabel>();
            a.LabelDescription.text = a.description + progressDescription;
            t.FindChild("LabelName").GetComponent<UILabel>().text = a.name;
            t.FindChild("IconBorder").GetComponent<UISprite>().spriteName = a.imageBorderName;
            t.FindChild("IconBorder").GetComponent<UISprite>().MakePixelPerfect();
            // An unobtained achievement shows a placeholder icon until UpdateList swaps in its
            // real sprite once it is obtained.
            t.FindChild("Icon").GetComponent<UISprite>().spriteName = (a.obtained) ? a.imageName : "achievement-icon-question";
            t.FindChild("Icon").GetComponent<UISprite>().MakePixelPerfect();
            t.localPosition = new Vector3(0, 0, -1.0f);
            a.goObtained = t.FindChild("Completed").gameObject;
            a.goObtained.active = a.obtained;
        }
    }

    //called when the achievements list is about to pop up
    private void UpdateList()
    {
        int count = 0;

        foreach (AlsaLix.Achievement a in Globals.sp.achievementManager.db.achievements)
        {
            // The sort key is 100 for achievements without a counter, the remaining percentage for
            // counted ones, and 999 once obtained.
            int progressForSorting = 100;
            if (a.goObtained != null)
            {
                a.goObtained.active = a.obtained;
                if (a.obtained && a.goListItem != null)
                {
                    a.goListItem.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = a.imageName;
                    a.goListItem.transform.FindChild("Icon").GetComponent<UISprite>().MakePixelPerfect();
                }
            }

            string progressDescription = string.Empty;
            if (a.ach.target != 0)
            {
                progressDescription = "\nPROGRESS: " + a.ach.GetCurrentProgress().ToString("###,###,###,###0").Trim() + " / " + a.ach.target.ToString("###,###,###,###0").Trim();
                // The percentage is truncated to an integer; for example, 30 of 120 is 25 percent,
                // which gives 75.
                progressForSorting = 100 - (int)(((float)a.ach.GetCurrentProgress()/a.ach.target)*100.0f);
            }

            if (a.LabelDescription != null)
                a.LabelDescription.text = a.description + progressDescription;

            //This renames the children so that the unobtained items display higher in the list
            if (a.goListItem != null)
            {
                if (a.obtained)
                    progressForSorting = 999;

                // Keys are zero-padded to three digits so the names compare in numeric order as
                // strings. For example, 30 of 120 on the fourth achievement gives Item-075-003,
                // and count breaks ties in data order.
                a.goListItem.name = "Item-" + progressForSorting.ToString().PadLeft(3, '0') + "-" + count.ToString().PadLeft(3, '0');
            }
            count++;
        }

        // Asks the grid to lay out its children again, picking up the new names.
        ListAchievements.repositionNow = true;

        // A new SpringPanel is added on every refresh, and Show destroys the earlier ones first so
        // only this one remains.
        SpringPanel sp = (SpringPanel)PanelListAchievements.gameObject.AddComponent(typeof(SpringPanel));
        sp.target = new Vector3(0, 144, PanelListAchievements.gameObject.transform.localPosition.z);
        sp.enabled = true;

    }

    public void ButtonBack()
    {   
        Hide();
    }

    public void ButtonGameCenter()
    {
    }

    public void ButtonGameCircle()
    {
        if (NorvitiaPlatform.platformType == NorvitiaPlatform.PlatformType.Amazon)
        {
            GameCircle.showAchievementsOverlay();
        }
    }

    public void Show()
    {
        // Runs the achievement checks first so the obtained flags are current before the rows are
        // refreshed.
        Globals.sp.adminBehavior.CheckAchievements_General();
        Globals.sp.adminBehavior.CheckAchievements_AfterGame_Arcade();
        Globals.sp.adminBehavior.CheckAchievements_AfterGame_Wave();
        Globals.sp.adminBehavior.CheckAchievements_AfterGame_Crossing();
        Globals.sp.adminBehavior.CheckAchievements_AfterGame_Slaughter();

        SpringPanel[] spArray = PanelListAchievements.GetComponents<SpringPanel>();
        if (spArray != null)
        {
            foreach (SpringPanel sp in spArray)
            {
                Destroy(sp);
            }
        }
        
        // Rows are created only once per component; later calls only refresh them.
        if (!hasBuilt)
        {
            BuildList();
            hasBuilt = true;
        }

        UpdateList();
    }

    private void Hide()
    {
        Globals.sp.playScreenBehavior.shouldShow = true;
        NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelPlayScreen.gameObject, true);
        Globals.sp.playScreenBehavior.UpdateSelectedItems();
        Globals.sp.menuAdminBehavior.ClosePanel(Globals.sp.menuAdminBehavior.TransformPanelAchievementList, Globals.sp.menuAdminBehavior.positionHidden, 0.0f, 0.5f, EaseType.CubicIn);
        NGUITools.SetActive(Globals.sp.playScreenBehavior.ButtonBack, true);
        Globals.sp.audioManager.PlayWindowIn();
        // The store button is shown only in Normal and Wave modes and is hidden by zero scale
        // otherwise.
        if (Globals.sp.playScreenBehavior.gameMode == Globals.GameMode.Normal || Globals.sp.playScreenBehavior.gameMode == Globals.GameMode.Wave)
            Globals.sp.playScreenBehavior.transformStoreButton.localScale = Vector3.one;
        else
            Globals.sp.playScreenBehavior.transformStoreButton.localScale = Vector3.zero;
    }
    /// <summary>
    /// Deactivates the achievements panel that Hide slid out of view.
    /// </summary>
    public void OnHideFinished()
    {
        NGUITools.SetActive(Globals.sp.menuAdminBehavior.TransformPanelAchievementList.gameObject, false);
    }
}

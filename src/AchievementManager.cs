using UnityEngine;
using Norvitia;
using AlsaLix;
using JsonFx.Json;

/// <summary>
/// Loads achievement definitions from a JSON file in Resources and restores the unlock flags from
/// the save.
/// </summary>
public class AchievementManager
{
    public AchievementDatabase db;

    NorvitiaSave save;
    public int totalPoints;
    public float timeToShowAchievement = 4f;

    // 1) Create your AchievementManager object, usually in some object's Awake()
    // 2) Tell the AchievementManager where it should place its popups by calling SetPopupLocation(), usually in the scene's Start()
    public AchievementManager(NorvitiaSave saveManager, bool generateCustomCode = false, string jsonFilename = "Achievement_Data", int maxNumCategories = 100)
    {
        save = saveManager;

        TextAsset jsonFile = (TextAsset)Resources.Load(jsonFilename);
        // A missing or empty data file leaves db null. Every method that uses db would then throw.
        if (jsonFile == null) return;

        AchievementJsonData[] jsonData = JsonFx.Json.JsonReader.Deserialize<AchievementJsonData[]>(jsonFile.text);
        if (jsonData == null || jsonData.Length == 0) return;

        totalPoints = 0;

        db = new AchievementDatabase(this, save);
        db.achievements = new Achievement[jsonData.Length];

        // First, find all the Category names, making sure we don't add a duplicate category name
        string[] catName = new string[maxNumCategories];
        int catCount = 0;
        for (int i = 0; i < jsonData.Length; i++)
        {
            if (catCount == 0)
            {
                catName[0] = jsonData[i].category;
                catCount++;
            }
            else
            {
                bool duplicateCategory = false;
                for (int j = 0; j < catCount; j++)
                {
                    if (jsonData[i].category == catName[j])
                    {
                        duplicateCategory = true;
                        break;
                    }
                }
                if (!duplicateCategory)
                {
                    catName[catCount] = jsonData[i].category;
                    catCount++;
                }
            }
        }

        // Set up all the categories
        db.categories = new AchievementCategory[catCount];
        for (int i = 0; i < catCount; i++)
        {
            db.categories[i] = new AchievementCategory();
            db.categories[i].name = catName[i];
            // sortOrder matches the array position here, so ArrangeCategoriesBySortOrder does not
            // change the order.
            db.categories[i].sortOrder = i; // This will be used in GetAchievementsInCategory(sortOrderIndex)
        }

        // Now set up all the achievements.
        for (int i = 0; i < jsonData.Length; i++)
        {
            db.achievements[i] = new Achievement();
            db.achievements[i].name = jsonData[i].name;
            db.achievements[i].description = jsonData[i].description;
            db.achievements[i].points = jsonData[i].points;
            db.achievements[i].obtained = false;
            // Categories have to exist before this lookup. Otherwise FindCategory returns null.
            db.achievements[i].category = db.FindCategory(jsonData[i].category);
            // index is the position in db.achievements. RegisterAndShow and GetAchievementIndex
            // rely on it.
            db.achievements[i].index = i;
            db.achievements[i].imageName = jsonData[i].image;
            db.achievements[i].imageBorderName = jsonData[i].imageborder;
            db.achievements[i].id = jsonData[i].id;
            totalPoints += db.achievements[i].points;
        }

        // Saved unlocks are loaded only when the data produced at least one category and one
        // achievement.
        if (db.categories.Length > 0 && db.achievements.Length > 0)
        {
            db.allOK = true;
            LoadSavedAchievementData(false);
            if (generateCustomCode) GenerateCustomCode(jsonData);
        }
    }

    public void SetPopupLocation(Vector3 shown, Vector3 hidden)
    {
        db.notifier.UpdatePosition(shown, hidden);
    }

    public void RegisterAndShow(int index)
    {
        db.RegisterAndShow(index);
    }

    public int GetAchievementIndex(string name)
    {
        Achievement a = db.GetAchievement(name);
        if (a != null)
        {
            return a.index;
        }
        // -1 means no achievement has that name.
        return -1;
    }

    public bool IsAchievementObtained(int index)
    {
        return false;
    }

    public void SetupAchs()
    {
        foreach (Achievement a in db.achievements)
        {
            // This links each entry to its progress tracker by name. The list screen reads ach, so
            // this call must come before the list is shown.
            a.ach = Globals.sp.achievementRegistry.FindAchievement(a.name);
        }
    }

    // You only need to call this method yourself if the achievement info you download needs to be processed
    // before it is checked against what you have locally.
    // You should also call it after calling ResetAchievementData();
    public void LoadSavedAchievementData(bool checkIcloud)
    {
        db.LoadData(checkIcloud);
    }

    public void SaveAchievementData()
    {
        db.SaveData();
    }

    public void ResetAchievementData()
    {
        db.ResetData();
    }

    private void GenerateCustomCode(AchievementJsonData[] jdata)
    {
    }
}

using UnityEngine;
using Norvitia;
using AlsaLix;

namespace AlsaLix
{
    /// <summary>
    /// This is the main collection of achievements , achievement categories, and manager for the display.
    /// </summary>
    public class AchievementDatabase
    {
        public Achievement[] achievements;
        public AchievementCategory[] categories;
        public AchievementNotifier notifier;
        public AchievementManager manager;

        NorvitiaSave save;
        public int totalPoints;
        public bool allOK;

        /// <summary>
        /// This defines how the achievements are configured.
        /// </summary>
        public AchievementDatabase(AchievementManager man, NorvitiaSave saveManager)
        {
            save = saveManager;
            allOK = false;
            manager = man;
            notifier = new AchievementNotifier(this, manager.timeToShowAchievement);
        }

        // This method reads the locally saved data.
        // It defines  which achievements the player has already earned...
        public void LoadData(bool checkIcloud)
        {
            if (achievements != null)
            {
                foreach (Achievement a in achievements)
                {
                    // Each unlock is stored under the key "ach." followed by the achievement id,
                    // so ids must be unique and must not change between releases.
                    a.obtained = save.GetBool("ach." + a.id, false, checkIcloud, true);
                }
            }
        }

        // This method saves which achievements the player has earned
        public void SaveData()
        {
            if (achievements != null)
            {
                foreach (Achievement a in achievements)
                {
                    save.SetBool("ach." + a.id, a.obtained);
                }
            }
        }

        // This method resets the data to new/unearned
        public void ResetData()
        {
            if (achievements != null)
            {
                foreach (Achievement a in achievements)
                {
                    a.obtained = false;
                    save.SetBool("ach." + a.id, a.obtained);
                }
            }
        }

        // Whenever you see something called  'index' it refers to the array index of an achievement

        // This is where the magic happens.  This call will register an earned achievement and pop up a notification
        public void RegisterAndShow(int index)
        {
            // Guarding on obtained makes repeat calls do nothing: no second pop-up, save or
            // platform report. An index out of range throws.
            if (achievements[index] != null && (!achievements[index].obtained))
            {
                achievements[index].obtained = true;
                notifier.AddToQueue(achievements[index]);
                save.SetBool("ach." + achievements[index].id, true);
                // The platform is always told 100, so an unlock is reported as fully complete.
                Globals.sp.currentPlatform.ReportAchievement(achievements[index].id, 100);
            }
        }

        // Retrieve the achievement by its name
        public Achievement GetAchievement(string name)
        {
            if (achievements != null)
            {
                foreach (Achievement a in achievements)
                {
                    if (name == a.name)
                    {
                        return a;
                    }
                }
            }
            return null;
        }

        // Retrieve the category by its name
        public AchievementCategory FindCategory(string name)
        {
            if (categories != null)
            {
                foreach (AchievementCategory a in categories)
                {
                    if (name == a.name)
                    {
                        return a;
                    }
                }
            }
            return null;
        }

        // Retrieve an array of achievements by their category name
        // This is used to generate a UI of earned achievements
        public Achievement[] GetAchievementsInCategory(string categoryName)
        {
            if (achievements != null)
            {
                int count = 0;
                foreach (Achievement a in achievements)
                {
                    // This throws if an achievement's category lookup returned null.
                    if (a.category.name == categoryName)
                    {
                        count += 1;
                    }
                }

                // Returns null, not an empty array, when nothing matches.
                if (count > 0)
                {
                    Achievement[] result = new Achievement[count];
                    int i = 0;

                    foreach (Achievement a in achievements)
                    {
                        if (a.category.name == categoryName)
                        {
                            result[i] = a;
                            i++;
                        }
                    }
                    return result;
                }
            }
            return null;
        }

        // Retrieve an array of achievements by their category's sort order
        // This is used to generate a UI of earned achievements
        public Achievement[] GetAchievementsInCategory(int categorySortOrder)
        {
            if (categories != null)
            {
                foreach (AchievementCategory a in categories)
                {
                    if (a.sortOrder == categorySortOrder)
                    {
                        return GetAchievementsInCategory(a.name);
                    }
                }
            }
            return null;
        }

        // Called after loading the categories, this method will put them in proper sortorder
        public void ArrangeCategoriesBySortOrder()
        {
            if (categories != null && categories.Length > 0)
            {
                int catLength = categories.Length;
                AchievementCategory[] arrangedCategories = new AchievementCategory[catLength];
                int countSorted = 0;
                for (int i = 0; i < catLength; i++)
                {
                    for (int j = 0; j < catLength; j++)
                    {
                        // This places each category at the slot equal to its sortOrder. sortOrders
                        // must be 0..n-1 with no gaps or repeats, otherwise the order is left as
                        // it was.
                        if (categories[j].sortOrder == i)
                        {
                            arrangedCategories[i] = categories[j];
                            countSorted++;
                            break;
                        }
                    }
                }
                if (countSorted == catLength)
                {
                    categories = arrangedCategories;
                }
                else
                {
                    Debug.Log("Error in ArrangeCategoriesBySortOrder(): countSorted does not equal number of categories");
                }
            }
        }
    }
}

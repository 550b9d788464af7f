using System;
using UnityEngine;
using Norvitia;

namespace AlsaLix
{
    /// <summary>
    /// This is an achievement.
    /// </summary>
    public class Achievement
    {       
        public string name;                     // From the data file
        public string description;              // From the data file
        public int points;                          // From the data file
        public bool obtained;                       // You can read this
        public AchievementCategory category;
        public int index;                       // Array index of this achievement
        public string imageName;               // The sprite that is displayed when achievement unlocked
        public string imageBorderName;         // The sprite used for the border
        /// <summary>
        /// The save key and the platform report both use this id, not the name.
        /// </summary>
        public string id;

        public GameObject goObtained;
        public GameObject goListItem;
        public UILabel LabelDescription;
        /// <summary>
        /// This stays null until AchievementManager.SetupAchs runs.
        /// </summary>
        public ACH ach;
        
    }
    /// <summary>
    /// This is an achievement category.
    /// </summary>
    public class AchievementCategory
    {
        public string name;
        public int sortOrder;
    }
}

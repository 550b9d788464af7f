using UnityEngine;
using JsonFx.Json;


// One entry of the JSON achievement data file loaded from the Resources folder

namespace AlsaLix
{
/// <summary>
/// Field names must match the JSON keys exactly for JsonFx to fill them.
/// </summary>
public class AchievementJsonData
{
        public string name;
        public string description;
        public int points;
        public string image;
        public string category;
        public string imageborder;
        public string id;
}
}

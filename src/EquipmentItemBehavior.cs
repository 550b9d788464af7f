/*
 * Holds a code string on an item object, excluded from Unity serialization.
 */
using UnityEngine;
using System;

public class EquipmentItemBehavior : MonoBehaviour
{
    [NonSerialized]
    public string code;
}

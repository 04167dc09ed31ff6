/*
 * Serializable UI property that only groups a sprite renderer with three scene object references.
 */
using System;
using UnityEngine;
using meUI;


[Serializable]
public class TableObject : UIProperty
{

    public SpriteRenderer itemImage;
    public GameObject drinkObject;
    public GameObject redChatni;
    public GameObject greenChatni;
}

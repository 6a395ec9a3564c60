/*
 * Serializable item entry whose SendGamePhase flags ItemName as held in GameFlagManager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ItemBase
{
    public string ItemName;

    public void SendGamePhase()
    {
        GameFlagManager.Instance.SetItem(ItemName, true);
    }

}

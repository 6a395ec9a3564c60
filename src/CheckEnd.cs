using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CheckEnd : MonoBehaviour
{
    public List<Button> buttons = new List<Button>();

    /// <summary>
    /// Buttons are only ever disabled here, never re-enabled, so a flag set after the first enable
    /// does not restore a button already turned off.
    /// </summary>
    private void OnEnable()
    {
        if (!GameFlagManager.Instance.GetItem("bill"))
        {
            buttons[0].interactable = false;
        }

        if (!GameFlagManager.Instance.GetItem("Contract"))
        {
            buttons[1].interactable = false;
        }

        if (!GameFlagManager.Instance.GetItem("Draft"))
        {
            buttons[2].interactable = false;
        }
    }

    
}

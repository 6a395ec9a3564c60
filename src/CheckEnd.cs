using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CheckEnd : MonoBehaviour
{
    public List<Button> buttons = new List<Button>();

    /// <summary>
    /// Every enable starts from all buttons on, so an item taken since an earlier enable turns its
    /// button back on.
    /// </summary>
    private void OnEnable()
    {
        foreach (var button in buttons)
        {
            button.interactable = true;
        }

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

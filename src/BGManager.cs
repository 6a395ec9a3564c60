/*
 * Keeps the first BGManager as the static Instance, and any later one destroys its own object.
 * ChangeBgSprite sets the background image to the sprite at the enum value's index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BGManager : MonoBehaviour
{
    public static BGManager Instance;
    public Image background;
    // One sprite per BGName, in the enum's order.
    public List<Sprite> bgSprites = new List<Sprite>();

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void ChangeBgSprite(BGName bgName)
    {
        background.sprite = bgSprites[(int)bgName];
    }
}

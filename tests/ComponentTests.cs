/*
 * Tests game components one at a time. Each test builds the few objects a component needs, often
 * keeping them inactive while fields are set, then activates them so that Awake, OnEnable and
 * Start run, and checks the resulting objects, texts and flags. The first test builds a GameScene
 * first, so that GameFlagManager.Instance exists for its asserts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Components that the game's scene does not use, built from the few objects each needs, as a
/// scene would hold them; and the flags that the game's manager keeps for items and talks.
/// </summary>
public class ComponentTests
{
    /// <summary>
    /// Kept inactive so that components added to it receive no messages until the test has set
    /// their fields and calls SetActive(true).
    /// </summary>
    private static GameObject Inactive(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    [Fact]
    public void Talk_FlagsItsObjectsNameAfterItsLastLine_ItemBaseMarksItsItemAsHeld()
    {
        new GameScene();
        var note = Inactive("NoteTalk");
        var talk = note.AddComponent<Talk>();
        talk.text = note.AddComponent<TextMeshProUGUI>();
        talk.words = new List<string> { "first", "second" };
        note.SetActive(true);
        // After the first of the two lines, the talk is still open and has set no flag.
        talk.NextWord();
        Assert.False(GameFlagManager.Instance.GetItem("NoteTalk"));
        // The second call passes the last line: the talk hides its object and flags the object's
        // name, NoteTalk.
        talk.NextWord();
        Assert.False(note.activeSelf);
        Assert.True(GameFlagManager.Instance.GetItem("NoteTalk"));

        // ItemBase is created with new and attached to no object, yet SendGamePhase still flags
        // its ItemName.
        new ItemBase { ItemName = "Contract" }.SendGamePhase();
        Assert.True(GameFlagManager.Instance.GetItem("Contract"));
    }

    [Fact]
    public void DynamicButtonList_OnEnableMakesOneButtonPerText_ARefreshReplacesThem()
    {
        var prefab = new GameObject("Choice").AddComponent<Button>();
        // The prefab's text sits on a child object, which is where Labels finds it through
        // GetComponentInChildren.
        new GameObject("Label").transform.SetParent(prefab.transform);
        prefab.transform.GetChild(0).gameObject.AddComponent<Text>();
        var list = Inactive("List");
        list.AddComponent<VerticalLayoutGroup>();
        var buttons = list.AddComponent<DynamicButtonList>();
        buttons.buttonPrefab = prefab;
        buttons.buttonTexts = new List<string> { "Stay", "Leave" };
        buttons.buttonInteract = new List<bool> { true, false };

        // Activation runs OnEnable, which makes one button per text; each button takes the
        // interactable flag at the same index, so "Leave" gets false.
        list.SetActive(true);
        Assert.Equal(new[] { "Stay True", "Leave False" }, Labels(list));
        buttons.buttonTexts = new List<string> { "Run" };
        // RefreshButtons replaces the old buttons instead of adding to them. With a single text,
        // only the first flag, true, is used.
        buttons.RefreshButtons();
        Assert.Equal(new[] { "Run True" }, Labels(list));
    }

    private static string[] Labels(GameObject list)
    {
        // Reads each child of the list as "text interactable", e.g. "Stay True".
        return Enumerable.Range(0, list.transform.childCount)
            .Select(i => list.transform.GetChild(i).GetComponent<Button>())
            .Select(button => button.GetComponentInChildren<Text>().text + " " + button.interactable).ToArray();
    }

    [Fact]
    public void UpdateImage_ChangeImageSwapsTheSpriteShowsTheItemAndPlacesTheImage()
    {
        var photo = Inactive("Photo");
        var image = photo.AddComponent<Image>();
        var update = photo.AddComponent<UpdateImage>();
        update.afterImage = new Sprite();
        update.item = Inactive("Item");
        photo.SetActive(true);

        update.ChangeImage();
        Assert.Same(update.afterImage, image.sprite);
        Assert.True(update.item.activeSelf);
        var rect = photo.GetComponent<RectTransform>();
        // The exact position and size that ChangeImage gives the image's RectTransform.
        Assert.Equal(new Vector3(-655.158f, 36.986f, 0), rect.localPosition);
        Assert.Equal(new Vector2(356, 294), rect.sizeDelta);
    }

    [Fact]
    public void DropdownSample_ReportsBothValues_OrAsksForASelection()
    {
        var sample = Inactive("Sample").AddComponent<DropdownSample>();
        var text = Serialize<TextMeshProUGUI>(sample, "text");
        var withoutPlaceholder = Serialize<TMP_Dropdown>(sample, "dropdownWithoutPlaceholder");
        var withPlaceholder = Serialize<TMP_Dropdown>(sample, "dropdownWithPlaceholder");
        withoutPlaceholder.value = 2;

        // Only the first dropdown was set, so the second keeps its default of 0 and the text reads
        // "2 - 0".
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n2 - 0", text.text);
        // With the placeholder dropdown at -1, the same click gives the error text instead.
        withPlaceholder.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
    }

    // Sets a private [SerializeField] field, as Unity's serializer does when a scene loads.
    private static T Serialize<T>(Component owner, string field) where T : Component, new()
    {
        // A wrong field name makes GetField return null, and SetValue then throws.
        var value = owner.gameObject.AddComponent<T>();
        owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, value);
        return value;
    }

    [Fact]
    public void CurrentPhaseMap_OnStartShowsAndHidesTheObjectsItLists()
    {
        var map = Inactive("Map").AddComponent<CurrentPhaseMap>();
        var shown = Inactive("Shown");
        // Hidden starts active and Shown starts inactive, so each assert can only pass if its list
        // was acted on.
        var hidden = new GameObject("Hidden");
        map.activeObjects.Add(shown);
        map.inactiveObjects.Add(hidden);

        // Start runs on this activation, after both lists have been filled.
        map.gameObject.SetActive(true);
        Assert.True(shown.activeSelf);
        Assert.False(hidden.activeSelf);
    }
}

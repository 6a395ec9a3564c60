/*
 * Constructs the game's whole UI tree in code under one root, wires every button's click to a
 * method of the game's components, and lets a driver inspect and press that tree by object name.
 * The constructor keeps the root inactive while it adds every manager, panel and phase, so no
 * Awake, OnEnable or Start runs until the final SetActive(true). The _closeUp and _mapManager
 * fields must be assigned before the Build methods run, because Item and Phase read them. Phases
 * are built in a fixed order under Phases, and that order names each phase object and sets its
 * index in MapManager.phases. Click, Shown and Screen walk the tree depth first from the root, so
 * tree order decides which of several objects with the same name they reach.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the game's scene in code, as Unity would load it, under a root that is
/// activated once it is built, and clicks its buttons by name. Placeholder lines stand for the
/// missing story text and blank sprites for the missing art.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Root of the most recently built scene, kept across instances so that the next constructor
    /// can destroy it; it is null before the first scene.
    /// </summary>
    private static GameObject _loaded;

    private readonly GameObject _root = new GameObject("Scene");
    /// <summary>
    /// Parent of every close-up view that Item adds. It is assigned in the constructor before the
    /// Build methods run, because Item reads it.
    /// </summary>
    private readonly GameObject _closeUp;
    /// <summary>
    /// Receives each phase object in build order, so MapManager.phases[i] is the i-th phase under
    /// Phases.
    /// </summary>
    private readonly MapManager _mapManager;

    /// <summary>
    /// Loading a scene destroys the one loaded before, as Unity does.
    /// </summary>
    public GameScene()
    {
        // The bool conversion of Object is false both for null and for a root that was already
        // destroyed, so the first scene skips the Destroy call.
        if (_loaded)
        {
            // Once the old root is destroyed, its BGManager compares equal to null, so this
            // scene's BGManager finds Instance == null in Awake and takes over the slot instead of
            // destroying itself.
            Object.Destroy(_loaded);
        }
        _loaded = _root;
        // Kept inactive during the build: AddComponent on an inactive object sends no Awake,
        // OnEnable or Start. Components are therefore woken only at the end, after every field
        // below has been assigned.
        _root.SetActive(false);

        var manager = Add(_root, "GameManager");
        var phaseManager = manager.AddComponent<GamePhaseManager>();
        manager.AddComponent<GameFlagManager>();
        _mapManager = manager.AddComponent<MapManager>();
        var bgManager = manager.AddComponent<BGManager>();
        bgManager.background = Add<Image>(_root, "Background");
        // Adds one sprite per BGName, in the enum's order and named after the value; this is how
        // BGManager.ChangeBgSprite indexes them. For example, a value whose int is 2 selects the
        // third sprite, and Screen then shows that value's name as the background. This holds as
        // long as the enum's values run from 0 without gaps.
        foreach (BGName bgName in System.Enum.GetValues(typeof(BGName)))
        {
            bgManager.bgSprites.Add(new Sprite { name = bgName.ToString() });
        }

        var phases = Add(_root, "Phases");
        // The camera starts hidden. Its Viewfinder child carries a text so that Screen shows it,
        // and a click on the camera object calls EnableCamera.
        var camera = Add<CameraManager>(_root, "Camera", false);
        camera.camera1 = Label(Add(camera.gameObject, "Viewfinder"), "[viewfinder]").gameObject;
        camera.gameObject.AddComponent<Button>().onClick.AddListener(camera.EnableCamera);
        // The close-up, OS and transition panels sit directly under the root and start hidden;
        // each has an empty text label and a click that calls NextWord (see Panel).
        _closeUp = Panel<CloseUpManager>("CloseUp").gameObject;
        var os = Panel<OSManager>("OS");
        var transition = Panel<TransitionManager>("Transition");
        transition.canvasGroup = transition.gameObject.AddComponent<CanvasGroup>();

        phaseManager.cameraObject = camera.gameObject;
        phaseManager.osObject = os.gameObject;
        phaseManager.transitionObject = transition.gameObject;
        phaseManager.closeUpObject = _closeUp;
        // The game-over label and the five ending labels below all start hidden. endingObjects
        // holds Ending1 at index 0 up to Ending5 at index 4.
        phaseManager.gameOverObject = Label(Add(_root, "GameOver", false), "GAME OVER").gameObject;
        for (int ending = 1; ending <= 5; ending++)
        {
            phaseManager.endingObjects.Add(Label(Add(_root, "Ending" + ending, false), $"ENDING {ending}").gameObject);
        }

        // The menu component sits on a child of a shown MainMenu object, and its day buttons and
        // Exit call the menu's methods directly.
        var menu = Add<MianMenuEvent>(Add(_root, "MainMenu"), "Menu");
        menu.transtion = transition.gameObject;
        Button(menu.gameObject, "Day1", menu.Day1);
        Button(menu.gameObject, "Day2", menu.Day2);
        Button(menu.gameObject, "Day3", menu.Day3);
        Button(menu.gameObject, "Day4", menu.Day4);
        Button(menu.gameObject, "DayEnd", menu.DayEnd);
        Button(menu.gameObject, "Exit", menu.ExitGame);

        // Build order matters: each phase is named from the count of phases built before it and is
        // appended to MapManager.phases. Moving a call therefore renames phases and shifts their
        // indexes.
        BuildDay0And1(phases, camera.gameObject);
        BuildDay2And3(phases);
        BuildDay4(phases);
        // Activating the root sends Awake and OnEnable to every component on an object that is now
        // active, and then Start to each of them, all before the constructor returns.
        _root.SetActive(true);
    }

    /// <summary>
    /// Each phase block follows one pattern: create the hidden phase, add its maps in the order its
    /// ChangeMap indexes expect, then add its buttons, items and people.
    /// </summary>
    private void BuildDay0And1(GameObject phases, GameObject camera)
    {
        var day0 = Phase<Day0Begin>(phases, BGName.LivingRoom);
        Button(day0.gameObject, "ReadLetter", day0.NextPhase);
        var readLetter = Phase<Day0ReadLetter>(phases, BGName.LivingRoom);
        // The letter's talk is shown at once, unlike the talk of a person, which appears only
        // after that person's button is clicked.
        Talk<Day0ReadLetterFinish>(readLetter.gameObject, "Letter", true);

        var day1 = Phase<Day1Begin>(phases, BGName.LivingRoom);
        day1.CameraGameobject = camera;
        // The hint hangs under the phase itself, not under a map, so it is shown whenever the
        // phase object is, whichever map is active.
        day1._image = Label(Add(day1.gameObject, "Hint"), "[hint: talk to everyone in the hall]").gameObject;
        // Entrance is map 0 and Hall is map 1, so GoIn's ChangeMap(1) moves to the hall. Entrance
        // has no background, so it gets no CurrentPhaseMap.
        Button(Map(day1, "Entrance"), "GoIn", () => day1.ChangeMap(1));
        // humanTalks receives the four talks in this order: DadTalk at index 0 up to SisterTalk at
        // index 3.
        Persons(day1, Map(day1, "Hall", BGName.LivingRoom), "Dad", "Mom", "Brother", "Sister");

        var livingRoom = Phase<Day1LivingRoom>(phases, BGName.LivingRoom);
        Map(livingRoom, "LivingRoom", BGName.LivingRoom);

        var bedRoom = Phase<Day1BedRoom>(phases, BGName.BedRoom);
        // This camera look hangs under the phase itself. The BedRoom map is given no background,
        // so it has no looks of its own.
        bedRoom.cameraLook = Look(bedRoom.gameObject, "BedRoomLook");
        var bedRoomMap = Map(bedRoom, "BedRoom");
        bedRoom.CloseUpGameObjects = new List<CloseUpObject>
        {
            Item(bedRoomMap, "Passport", bedRoom.PassportCloseUp), Item(bedRoomMap, "FamilyPortrait", bedRoom.FamilyPortraitCloseUp)
        };
        Persons(bedRoom, bedRoomMap, "OldCamera");

        var sisterArrive = Phase<Day1SisterArriver>(phases, BGName.LivingRoom);
        var door = Map(sisterArrive, "Door", BGName.LivingRoom);
        Persons(sisterArrive, door, "Sister");
        // The hidden SisterMessage person is added after Sister, so humanTalks[0] is SisterTalk
        // and humanTalks[1] is SisterMessageTalk.
        sisterArrive.humanTalks.Add(Person(door, "SisterMessage", false));
        // The parent of SisterMessageTalk is the SisterMessage button itself, so sisterText is
        // that hidden button, not the talk.
        sisterArrive.sisterText = sisterArrive.humanTalks[1].transform.parent.gameObject;
    }

    private void BuildDay2And3(GameObject phases)
    {
        var day2 = Phase<Day2Begin>(phases, BGName.BedRoom);
        // BedRoom is map 0 and Hall is map 1; GoHall and GoBedRoom switch between them using those
        // indexes.
        var bedRoom = Map(day2, "BedRoom", BGName.BedRoom);
        day2.CloseUpGameObjects = new List<CloseUpObject>
        {
            Item(bedRoom, "Passport", day2.PassportCloseUp), Item(bedRoom, "FamilyPortrait", day2.FamilyPortraitCloseUp)
        };
        Persons(day2, bedRoom, "OldCamera", "Phone");
        Button(bedRoom, "GoHall", () => day2.ChangeMap(1));
        var hall = Map(day2, "Hall", BGName.LivingRoom);
        Persons(day2, hall, "Dad", "Mom", "Brother", "Sister");
        Button(hall, "GoBedRoom", () => day2.ChangeMap(0));

        var kitchen = Phase<Day2Kitcher>(phases, BGName.Kitchen);
        var kitchenMap = Map(kitchen, "Kitchen");
        Persons(kitchen, kitchenMap, "Sister", "Mom", "Brother");
        // The Die and Live options sit in a hidden Options object under the kitchen map.
        kitchen.OptionGameObject = Add(kitchenMap, "Options", false);
        Button(kitchen.OptionGameObject, "Die", kitchen.DiedOption);
        Button(kitchen.OptionGameObject, "Live", kitchen.AliveOption);

        var day3 = Phase<Day3Begin>(phases, BGName.LivingRoom);
        var corridor = Map(day3, "Corridor", BGName.LivingRoom);
        Button(corridor, "Door", day3.ButtonOnDoor);
        // EnterRoom starts hidden and is kept as mapButton. It leads to DadRoom, which is map 1
        // because Corridor was added first.
        day3.mapButton = Button(corridor, "EnterRoom", () => day3.ChangeMap(1), false).gameObject;
        Persons(day3, corridor, "Mom", "Brother");
        var dadRoom = Map(day3, "DadRoom", BGName.DadRoom);
        day3.CloseUpGameObjects = new List<CloseUpObject>
        {
            Item(dadRoom, "Health", day3.healthCloseUp), Item(dadRoom, "TogetherPhoto", day3.togetherPhotoCloseUp)
        };
        // Find matches whole names, so it returns the item buttons, not the views named HealthView
        // and TogetherPhotoView under CloseUp.
        day3.healthGameObject = Find("Health");
        day3.togetherGameObject = Find("TogetherPhoto");
        // humanTalks now runs MomTalk and BrotherTalk from the corridor, then SisterTalk and
        // DadTalk from the dad's room.
        Persons(day3, dadRoom, "Sister", "Dad");

        var livingRoom = Phase<Day3LivingRoomp>(phases, BGName.LivingRoom);
        // Passing two looks replaces the default LivingRoomLook, so the map's cameraLook holds
        // DadLook and then MomLook.
        var livingRoomMap = Map(livingRoom, "LivingRoom", BGName.LivingRoom, "DadLook", "MomLook");
        // These talks are added straight to the map, with no person button in front of them:
        // DadTalk is shown at once and MomTalk starts hidden.
        livingRoom.humanTalks.Add(Talk<Day1HumanTalk>(livingRoomMap, "DadTalk", true));
        livingRoom.humanTalks.Add(Talk<Day1HumanTalk>(livingRoomMap, "MomTalk", false));
    }

    private void BuildDay4(GameObject phases)
    {
        var day4 = Phase<Day4Begin>(phases, BGName.LivingRoom);
        // LivingRoom has no background and so no CurrentPhaseMap. DadRoom, added next, is map 1,
        // which is the target of GoDadRoom.
        var livingRoom = Map(day4, "LivingRoom");
        Button(livingRoom, "TV", day4.LivingRoomButtonOnClick);
        day4.buttonGameobject = Button(livingRoom, "GoDadRoom", () => day4.ChangeMap(1), false).gameObject;
        var dadRoom = Map(day4, "DadRoom", BGName.DadRoom);
        var dadRoomEvent = dadRoom.AddComponent<DadRoomButtonEvent>();
        // Fill gives each empty List<string> field of the room event two lines named after the
        // DadRoom object, such as "[DadRoom x 1/2]" and "[DadRoom x 2/2]" for a field named x.
        Fill(dadRoomEvent);
        day4.CloseUpGameObjects = new List<CloseUpObject>
        {
            Item(dadRoom, "Passport", day4.PassportCloseUp), Item(dadRoom, "FamilyPortrait", day4.FamilyPortraitCloseUp),
            Item(dadRoom, "Health", day4.healthCloseUp), Item(dadRoom, "TogetherPhoto", day4.togetherPhotoCloseUp),
            Item(dadRoom, "Paper", day4.paperCloseUp), Item(dadRoom, "Wallet", day4.WalletCloseUp)
        };
        // Passport and FamilyPortrait also exist in the day 1 and day 2 bedrooms. Find returns the
        // last match in tree order, which is this phase's, because this phase was added under
        // Phases after those.
        day4.passportObject = Find("Passport");
        day4.familyPortraitObject = Find("FamilyPortrait");
        day4.healthGameObject = Find("Health");
        day4.togetherGameObject = Find("TogetherPhoto");
        day4.paperCloseUpGameObject = Find("Paper");
        day4.walletGameObject = Find("Wallet");
        Persons(day4, dadRoom, "Diary");
        // The talks of Bill and Trash go to specialTalk, not to humanTalks, while the Diary talk
        // above went to humanTalks.
        day4.specialTalk = new List<GameObject> { Person(dadRoom, "Bill"), Person(dadRoom, "Trash") };
        dadRoomEvent.billGameobject = Find("Bill");
        // The take buttons start hidden under the Bill and Trash person buttons. Each click runs
        // the room event's handler first and then tells the phase that the choice has ended.
        day4.specialButton = new List<GameObject>
        {
            Button(Find("Bill"), "TakeBill", () => { dadRoomEvent.TakeOutBill(); day4.OnBillChooseEnd(); }, false).gameObject,
            Button(Find("Trash"), "TakeTrash", () => { dadRoomEvent.TakeOutTrash(); day4.OnTrashChooseEnd(); }, false).gameObject
        };
        var safePanel = Add<PasswordLock>(dadRoom, "SafePanel", false);
        // The Safe button shows the hidden panel. The panel's combinationLock is this same Safe
        // button object, and day4 and the room event share the panel object.
        day4.safeButtonObject = Button(dadRoom, "Safe", () => safePanel.gameObject.SetActive(true)).gameObject;
        day4.safePanel = dadRoomEvent.safeGameobject = safePanel.gameObject;
        safePanel.combinationLock = day4.safeButtonObject;
        safePanel.displayText = Label(Add(safePanel.gameObject, "SafeDisplay"), "");
        for (int digit = 0; digit <= 9; digit++)
        {
            // number is declared inside the loop so that each lambda keeps its own digit.
            // Capturing the loop variable digit instead would give every button the value digit
            // holds after the loop, which is 10.
            string number = digit.ToString();
            Button(safePanel.gameObject, number, () => safePanel.OnNumberButtonPressed(number));
        }
        Button(safePanel.gameObject, "Back", safePanel.OnBackspacePressed);
        Button(safePanel.gameObject, "Submit", safePanel.OnSubmitPressed);

        var basement = Phase<Day4Basement>(phases, BGName.Basement);
        var basementMap = Map(basement, "Basement");
        basement.CloseUpGameObjects = new List<CloseUpObject> { Item(basementMap, "Insurance", basement.InsuranceCloseUp) };
        basement.insuranceGameObject = Find("Insurance");
        Persons(basement, basementMap, "Box", "Shelf", "Tools", "Photo");
        // humanTalks[0] is BoxTalk, because Box is the first person added to this phase.
        basement.specialGameObject = basement.humanTalks[0];
        // The hidden Draft button calls TakeOption and then OptionEnd, in that order.
        basement.buttonGameObject = Button(basementMap, "Draft", () => { basement.TakeOption(); basement.OptionEnd(); }, false).gameObject;

        var dadArrival = Phase<Day4DadArrival>(phases, BGName.LivingRoom);
        var hall = Map(dadArrival, "Hall");
        Persons(dadArrival, hall, "Dad");
        dadArrival.optionObject = Add(hall, "Options", false);
        Button(dadArrival.optionObject, "Die", dadArrival.ChooseDiedOption);
        Button(dadArrival.optionObject, "Live", dadArrival.ChooseAliveOption);

        var end = Phase<Day4End>(phases, BGName.BedRoom);
        var night = Map(end, "Night");
        // The night map holds three hidden groups: Choices with Sleep, Escape and Report; People
        // with one button per person to report; and Evidence.
        end.buttonPanel = Add(night, "Choices", false);
        Button(end.buttonPanel, "Sleep", end.SleepOption);
        Button(end.buttonPanel, "Escape", end.EscapeOption);
        Button(end.buttonPanel, "Report", end.ReportOption);
        end.humanPanel = Add(night, "People", false);
        string[] people = { "ReportDad", "ReportMom", "ReportBrother", "ReportSister" };
        for (int human = 0; human < people.Length; human++)
        {
            // humanIndex gives each lambda its own copy of the index, so the buttons pass 0 for
            // ReportDad up to 3 for ReportSister.
            int humanIndex = human;
            Button(end.humanPanel, people[human], () => end.HumanOption(humanIndex));
        }
        var evidence = Add<CheckEnd>(night, "Evidence", false);
        end.reportButtonPanel = evidence.gameObject;
        string[] shown = { "ShowBill", "ShowContract", "ShowDraft" };
        for (int button = 0; button < shown.Length; button++)
        {
            int buttonIndex = button;
            // evidence.buttons and EndOption share the same index: ShowBill is 0, ShowContract is
            // 1 and ShowDraft is 2.
            evidence.buttons.Add(Button(evidence.gameObject, shown[button], () => end.EndOption(buttonIndex)));
        }
    }

    /// <summary>
    /// Clicks the first shown, interactable button of that name, as a player would; false where
    /// there is none.
    /// </summary>
    public bool Click(string name)
    {
        // Walks the tree depth first, keeps the shown objects with that name, and takes the first
        // one whose Button is interactable. A same-named object with no Button, or with a disabled
        // one, is passed over, so a later match can still be clicked. For example, once the Dad
        // person has been clicked it is no longer interactable, and a second Click("Dad") returns
        // false unless another Dad is shown.
        var button = All().Where(o => o.name == name && o.activeInHierarchy)
            .Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null && b.interactable);
        // The listeners run only after the search has finished, so a click that changes the tree
        // does not disturb the enumeration.
        button?.onClick.Invoke();
        return button != null;
    }

    /// <summary>
    /// True if any object with that name is active in the hierarchy, whether or not it has a button
    /// or a text.
    /// </summary>
    public bool Shown(string name) => All().Any(o => o.name == name && o.activeInHierarchy);

    /// <summary>
    /// The screen: the background, the text of every shown text, and the shown buttons.
    /// </summary>
    public string Screen()
    {
        // Once the root is active, BGManager.Instance is this scene's manager. A background
        // without a sprite reads "none".
        var screen = new StringBuilder($"-- Background: {BGManager.Instance.background.sprite?.name ?? "none"}\n");
        // Collected into a list once, because it is read twice below.
        var shown = All().Where(o => o.activeInHierarchy).ToList();
        foreach (var o in shown)
        {
            // A TMP text is preferred, and a legacy Text is used when the object has none. Objects
            // with neither are left out, while an empty text still gives a line such as
            // "SafeDisplay: ".
            string text = o.GetComponent<TMP_Text>()?.text ?? o.GetComponent<Text>()?.text;
            if (text != null)
            {
                screen.Append($"{o.name}: {text}\n");
            }
        }
        var buttons = shown.Select(o => o.GetComponent<Button>()).Where(b => b != null);
        // Buttons are listed in tree order by object name, with disabled ones marked, e.g.
        // "Buttons: Day1, Dad (not interactable)".
        return screen.Append("Buttons: " + string.Join(", ", buttons.Select(b => b.interactable ? b.name : b.name + " (not interactable)"))).ToString();
    }

    private IEnumerable<GameObject> All() => Below(_root);

    /// <summary>
    /// Preorder: a parent comes before its children, and children come in the order they were
    /// parented. The sequence is lazy, so it reflects the tree as it is when enumerated.
    /// </summary>
    private static IEnumerable<GameObject> Below(GameObject parent)
    {
        yield return parent;
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            foreach (var o in Below(parent.transform.GetChild(i).gameObject))
            {
                yield return o;
            }
        }
    }

    // The last object built with that name: the one of the phase being built.
    private GameObject Find(string name) => All().Last(o => o.name == name);

    /// <summary>
    /// Parents the object first and then sets its active state; while the root is still inactive,
    /// neither step sends any message.
    /// </summary>
    private static GameObject Add(GameObject parent, string name, bool shown = true)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.SetActive(shown);
        return child;
    }

    private static T Add<T>(GameObject parent, string name, bool shown = true) where T : Component, new()
    {
        return Add(parent, name, shown).AddComponent<T>();
    }

    private static Button Button(GameObject parent, string name, UnityAction onClick, bool shown = true)
    {
        var button = Add<Button>(parent, name, shown);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// Puts the text on the given object itself, not on a new child.
    /// </summary>
    private static TMP_Text Label(GameObject target, string line)
    {
        var text = target.AddComponent<TextMeshProUGUI>();
        text.text = line;
        return text;
    }

    /// <summary>
    /// Gives every empty word list of the component placeholder lines named after it.
    /// </summary>
    private static void Fill(Component component)
    {
        // Only public fields whose type is exactly List<string> are seen. A field that is null or
        // empty gets two lines, and a list that already has lines is kept as it is.
        foreach (var field in component.GetType().GetFields().Where(f => f.FieldType == typeof(List<string>)))
        {
            if (field.GetValue(component) is not List<string> { Count: > 0 })
            {
                // A field f on an object named Hall gives "[Hall f 1/2]" and "[Hall f 2/2]".
                string what = $"{component.name} {field.Name}";
                field.SetValue(component, new List<string> { $"[{what} 1/2]", $"[{what} 2/2]" });
            }
        }
    }

    private T Phase<T>(GameObject phases, BGName bgName) where T : PhaseList, new()
    {
        // The phase is named after the GamePhase value equal to the number of phases already
        // built, so the first phase gets the name of (GamePhase)0. If the enum has no member with
        // that value, ToString gives the number itself.
        var phase = Add<T>(phases, ((GamePhase)phases.transform.childCount).ToString(), false);
        phase.bgName = bgName;
        // humanTalks is replaced before Fill and before any Persons call, so it starts empty for
        // every phase.
        phase.humanTalks = new List<GameObject>();
        Fill(phase);
        _mapManager.phases.Add(phase.gameObject);
        return phase;
    }

    /// <summary>
    /// A map of the phase, hidden; given a background it holds a CurrentPhaseMap, whose camera
    /// looks are named after the map unless named here.
    /// </summary>
    private static GameObject Map(PhaseList phase, string name, BGName? bgName = null, params string[] looks)
    {
        // Maps start hidden and are appended to mapGameObjects in call order, which gives the
        // index that ChangeMap uses.
        var map = Add(phase.gameObject, name, false);
        phase.mapGameObjects.Add(map);
        if (bgName != null)
        {
            var phaseMap = map.AddComponent<CurrentPhaseMap>();
            phaseMap.bgName = bgName.Value;
            // With no looks given, the map gets a single look named after it; for example,
            // Map(day2, "Hall", BGName.LivingRoom) makes HallLook. Each look is a hidden label
            // under the map.
            phaseMap.cameraLook = (looks.Length > 0 ? looks : new[] { name + "Look" }).Select(look => Look(map, look)).ToList();
        }
        return map;
    }

    private static GameObject Look(GameObject parent, string name)
    {
        return Label(Add(parent, name, false), $"[camera look: {name}]").gameObject;
    }

    private static GameObject Talk<T>(GameObject parent, string name, bool shown) where T : Talk, new()
    {
        var talk = Add<T>(parent, name, shown);
        // The label sits on the talk's own object and starts empty. Fill runs after the component
        // is added, so no word list of the talk is left empty.
        talk.text = Label(talk.gameObject, "");
        Fill(talk);
        talk.gameObject.AddComponent<Button>().onClick.AddListener(talk.NextWord);
        return talk.gameObject;
    }

    /// <summary>
    /// A person: a button that turns not interactable and shows its talk; returns the talk.
    /// </summary>
    private static GameObject Person(GameObject parent, string name, bool shown = true)
    {
        // The talk is a hidden child of the person, so hiding the person also hides its talk.
        var person = Add<Button>(parent, name, shown);
        var talk = Talk<Day1HumanTalk>(person.gameObject, name + "Talk", false);
        person.onClick.AddListener(() =>
        {
            person.interactable = false;
            talk.SetActive(true);
        });
        return talk;
    }

    private static void Persons(PhaseList phase, GameObject map, params string[] names)
    {
        phase.humanTalks.AddRange(names.Select(name => Person(map, name)));
    }

    /// <summary>
    /// An item button that turns not interactable and opens its close-up; returns the close-up.
    /// </summary>
    private CloseUpObject Item(GameObject map, string name, UnityAction closeUp)
    {
        // Declared before it is assigned so that the lambda can refer to the button it belongs to.
        Button button = null;
        button = Button(map, name, () =>
        {
            button.interactable = false;
            closeUp();
        });
        // The view is hidden and goes under CloseUp with a name such as PassportView. The click
        // itself only calls closeUp, and the returned view is what the phase's CloseUpGameObjects
        // list holds.
        var view = Add<CloseUpObject>(_closeUp, name + "View", false);
        Label(view.gameObject, $"[{name}, close up]");
        return view;
    }

    private T Panel<T>(string name) where T : WordPanel, new()
    {
        // Panels hang directly off the root, so they are shown or hidden independently of which
        // phase is active.
        var panel = Add<T>(_root, name, false);
        panel.text = Label(panel.gameObject, "");
        panel.gameObject.AddComponent<Button>().onClick.AddListener(panel.NextWord);
        return panel;
    }
}

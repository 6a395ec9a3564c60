/*
 * Plays the game from its main menu by clicking buttons by name, and checks the text that the
 * scene renders after each stretch of clicks. A GameScene instance takes each click and reports
 * whether a shown, interactable button with that name existed; it also renders the screen as text
 * and answers whether a named object is shown. Each later day's click script is built by joining
 * the earlier static scripts, so a change to one step also affects every test that replays it.
 * Flags and backgrounds are read straight from the static manager singletons, which is why tests
 * in the assembly run one at a time.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's managers are static singletons, as in Unity: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of the game played from its menu through the example's scene, clicking buttons by name.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Click scripts are space-separated button names played in order; each one takes the game from
    /// the menu to the end of one phase and is reused by the scripts and tests that follow it.
    /// </summary>
    private static readonly string Day1Start = "Day1 ReadLetter Letter Letter Transition Transition";
    private static readonly string Day1Opening = "GoIn OS OS " + Talks("Dad", "Mom", "Brother", "Sister");
    private static readonly string Day1BedRoom = "Transition Transition Passport CloseUp CloseUp FamilyPortrait CloseUp CloseUp " + Talks("OldCamera");
    private static readonly string Day2Kitchen = "OS OS Transition Transition " + Talks("Sister", "Mom") + " OS OS " + Talks("Brother") + " OS OS OS OS";
    private static readonly string Day3Begin = "Day3 Door OS OS " + Talks("Mom", "Brother") + " EnterRoom Health CloseUp CloseUp TogetherPhoto CloseUp CloseUp " + Talks("Sister", "Dad") + " OS OS";
    private static readonly string Day4DadRoom = "Day4 TV OS OS GoDadRoom " + Talks("Diary") + " Paper CloseUp CloseUp Wallet CloseUp CloseUp " + Talks("Bill") + " TakeBill " + Talks("Trash") + " TakeTrash";
    /// <summary>
    /// Extends the Day 4 room script through the safe with the code 1 2 3 4, the basement steps and
    /// the transition, and stops once Dad's talk has closed, just before the final options.
    /// </summary>
    private static readonly string Day4DadArrives = Day4DadRoom + " Safe 1 2 3 4 Submit OS OS Insurance CloseUp CloseUp " + Talks("Box") + " OS OS Draft " + Talks("Shelf", "Tools", "Photo") + " Transition Transition " + Talks("Dad");

    /// <summary>
    /// Each xUnit test gets a new instance of this class, so each test starts with a new GameScene;
    /// the managers it reaches are static, though.
    /// </summary>
    private readonly GameScene _game = new GameScene();

    /// <summary>
    /// Expands each name into one click to open the talk and two clicks on its talk panel, so
    /// Talks("Dad", "Mom") gives "Dad DadTalk DadTalk Mom MomTalk MomTalk". This matches two-line
    /// talks, which close after the second step.
    /// </summary>
    private static string Talks(params string[] people) => string.Join(" ", people.Select(p => $"{p} {p}Talk {p}Talk"));

    /// <summary>
    /// Reads the sprite name of the background image, which tests compare with map names such as
    /// "BedRoom" or "Basement".
    /// </summary>
    private static string Background => BGManager.Instance.background.sprite.name;

    private void Play(string clicks)
    {
        // RemoveEmptyEntries drops the empty names produced by doubled or trailing spaces when
        // scripts are concatenated.
        foreach (var name in clicks.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // Stops at the first click that finds no such button and prints the rendered screen,
            // so a failing script shows where it went off course.
            Assert.True(_game.Click(name), $"no shown, interactable {name} on\n{_game.Screen()}");
        }
    }

    /// <summary>
    /// A substring check, so the expected text can be just one line of the rendered screen, for
    /// example "Buttons: GoIn, Camera".
    /// </summary>
    private void AssertShows(string text) => Assert.Contains(text, _game.Screen());

    [Fact]
    public void Menu_Day1StartsDay0_ExitEndsTheProgram()
    {
        // The handler is attached only around the Exit click and then removed, so the menu stays
        // open for the Day1 click that follows in the same test.
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Play("Exit");
        Application.quitting -= onQuit;
        Assert.True(quit);

        // Day1 goes to the letter first, which the test names Day 0, without the main menu and
        // without the camera.
        Play("Day1");
        Assert.True(_game.Shown("ReadLetter"));
        Assert.False(_game.Shown("MainMenu"));
        Assert.False(_game.Shown("Camera"));
    }

    [Theory]
    [InlineData("Day2", "Transition: [Day2_Begin TransitionWords 1/2]")]
    [InlineData("Day3", "Buttons: Door, Mom, Brother, Camera")]
    [InlineData("Day4", "Buttons: TV, Camera")]
    [InlineData("DayEnd", "OS: [Day4_End OSwords 1/2]")]
    public void Menu_LaterDaysStartAtTheirFirstPhaseWithTheCamera(string day, string firstPhase)
    {
        Play(day);
        AssertShows(firstPhase);
        Assert.False(_game.Shown("MainMenu"));
        Assert.True(_game.Shown("Camera"));
        // Only the DayEnd entry starts with the Contract item set; the other menu days start
        // without it.
        Assert.Equal(day == "DayEnd", GameFlagManager.Instance.GetItem("Contract"));
    }

    [Fact]
    public void Day0_ReadingTheLetterThenTheTransitionOpensDay1()
    {
        Play("Day1 ReadLetter Letter");
        AssertShows("Letter: [Letter words 2/2]");
        Play("Letter");
        AssertShows("Transition: [Day0_ReadLetter words 1/2]");
        Play("Transition Transition");
        Assert.False(_game.Shown("Transition"));
        AssertShows("Buttons: GoIn, Camera");
    }

    [Fact]
    public void Day1Opening_GoInShowsThoughts_FourDifferentTalksMoveOn()
    {
        Play(Day1Start + " GoIn");
        AssertShows("OS: [Day1_Begin OSwords 1/2]");
        // Dad is talked to twice here and the hall stays open after four talks, so a repeated talk
        // does not count. Only the fourth different person, Sister, closes the hall.
        Play("OS OS " + Talks("Dad", "Dad", "Mom", "Brother"));
        Assert.True(_game.Shown("Hall"));
        Play(Talks("Sister"));
        Assert.False(_game.Shown("Hall"));
        AssertShows("OS: [Day1_LivingRoom OSwords 1/2]");
    }

    [Fact]
    public void Day1LivingRoom_CameraOnShowsTheLook_CameraOffShowsTheSecondThoughts()
    {
        Play(Day1Start + " " + Day1Opening + " OS OS Camera");
        Assert.True(_game.Shown("LivingRoomLook") && _game.Shown("Viewfinder"));
        Play("Camera");
        Assert.False(_game.Shown("LivingRoomLook") || _game.Shown("Viewfinder"));
        AssertShows("OS: [Day1_LivingRoom OSwords2 1/2]");
        Play("OS OS");
        AssertShows("Transition: [Day1_BedRoom transtionWords 1/2]");
    }

    [Fact]
    public void Day1BedRoom_EachOfTheThreeCountsOnce_TheCameraLookShowsOverTheCloseUp()
    {
        // Camera is clicked twice in a row to open and close the living-room look, which lets the
        // second thoughts and the bedroom transition go ahead.
        Play(Day1Start + " " + Day1Opening + " OS OS Camera Camera OS OS Transition Transition");
        Assert.Equal("BedRoom", Background);
        // Talking to OldCamera twice and then opening Passport while the camera is on shows both
        // the close-up and the bedroom look.
        Play(Talks("OldCamera", "OldCamera") + " Camera Passport");
        Assert.True(_game.Shown("PassportView") && _game.Shown("BedRoomLook"));
        Play("Camera CloseUp CloseUp");
        Assert.False(_game.Shown("CloseUp"));
        Assert.True(_game.Shown("BedRoom"));
        Play("FamilyPortrait CloseUp CloseUp");
        AssertShows("Transition: [Day1_SisterArrive tranitionWords 1/2]");
    }

    [Fact]
    public void Day1SisterArrives_TalksAndThoughtsMoveOnToDay2()
    {
        Play(Day1Start + " " + Day1Opening + " OS OS Camera Camera OS OS " + Day1BedRoom + " Transition Transition " + Talks("Sister"));
        AssertShows("OS: [Day1_SisterArrive OS1Words 1/2]");
        Assert.False(_game.Shown("SisterMessage"));
        Play("OS OS " + Talks("SisterMessage") + " OS");
        AssertShows("OS: [Day1_SisterArrive OS2Words 2/2]");
        Play("OS");
        AssertShows("Transition: [Day2_Begin TransitionWords 1/2]");
    }

    [Fact]
    public void Day2Begins_CloseUpsOnlyShowText_SixTalksMoveOn()
    {
        Play("Day2");
        // Checks that the transition overlay is fully opaque at the start of Day 2, before any
        // transition click.
        Assert.Equal(1, TransitionManager.Instance.canvasGroup.alpha);
        Play("Transition Transition Passport FamilyPortrait");
        Assert.False(_game.Shown("PassportView"));
        Assert.True(_game.Shown("FamilyPortraitView"));
        Play("CloseUp CloseUp " + Talks("OldCamera", "Phone") + " GoHall");
        Assert.Equal("LivingRoom", Background);
        Play(Talks("Dad", "Mom", "Brother"));
        Assert.True(_game.Shown("Hall"));
        Play(Talks("Sister"));
        Assert.Equal("Kitchen", Background);
        AssertShows("OS: [Day2_Kitchen OSwords22 1/2]");
    }

    [Theory]
    [InlineData("Die Transition Transition", "GAME OVER")]
    [InlineData("Live OS OS Transition Transition", "Buttons: Door, Mom, Brother, Camera")]
    [InlineData("Live Live OS OS Transition Transition", "Buttons: Door, Mom, Brother, Camera")]
    public void Day2Kitchen_TalksAndThoughtsLeadToTheOptions(string option, string outcome)
    {
        // Mom's talk is the first in the kitchen, so her thoughts are checked before Sister and
        // Brother are played.
        Play("Day2 Transition Transition " + Talks("OldCamera", "Phone") + " GoHall " + Talks("Dad", "Mom", "Brother", "Sister") + " OS OS Transition Transition " + Talks("Mom"));
        AssertShows("OS: [Day2_Kitchen OSwordsMon 1/2]");
        Play("OS OS " + Talks("Sister", "Brother") + " OS OS");
        AssertShows("OS: [Day2_Kitchen OSwordsSister 1/2]");
        Play("OS OS");
        Assert.True(_game.Shown("Options"));
        Play(option);
        AssertShows(outcome);
    }

    [Fact]
    public void Day3Begins_DoorThenCloseUpsOnceAndTalksMakeSix()
    {
        Play("Day3 Door OS OS " + Talks("Mom", "Brother") + " EnterRoom");
        Assert.Equal("DadRoom", Background);
        Play("Health CloseUp CloseUp Health CloseUp CloseUp " + Talks("Sister", "Dad"));
        Assert.False(_game.Shown("OS"));
        Play("TogetherPhoto CloseUp CloseUp");
        AssertShows("OS: [Day3_Begin Oswords2 1/2]");
        Play("OS OS");
        AssertShows("DadTalk: [DadTalk words 1/2]");
    }

    [Fact]
    public void Day3LivingRoom_TwoTalksWithThoughts_CameraFollowsTheTalk()
    {
        Play(Day3Begin + " Camera");
        Assert.True(_game.Shown("DadLook"));
        Play("Camera DadTalk DadTalk OS OS Camera");
        Assert.True(_game.Shown("MomLook"));
        Assert.False(_game.Shown("DadLook"));
        Play("Camera MomTalk MomTalk OS");
        AssertShows("OS: [Day3_LivingRoom OSwords2 2/2]");
        Play("OS");
        AssertShows("Buttons: TV, Camera");
    }

    [Fact]
    public void Day4DadRoom_SixDifferentStepsWithTheSafeLastMoveOn()
    {
        // TakeTrash is clicked twice and all five close-ups are opened after the room script, and
        // the room still stays put. Only the safe, opened last, moves the scene to the basement.
        Play(Day4DadRoom + " TakeTrash Passport CloseUp CloseUp FamilyPortrait CloseUp CloseUp Health CloseUp CloseUp TogetherPhoto CloseUp CloseUp Paper CloseUp CloseUp");
        Assert.False(_game.Shown("Bill"));
        Assert.True(GameFlagManager.Instance.GetItem("bill") && GameFlagManager.Instance.GetItem("Trash"));
        Assert.Equal("DadRoom", Background);
        Play("Safe 1 2 3 4 Submit");
        Assert.Equal("Basement", Background);
        AssertShows("OS: [DadRoom SafeWords 1/2]");
    }

    [Fact]
    public void Day4Safe_DigitsBackAndSubmit_OnlyTheRightCodeOpensIt()
    {
        // Five digits are typed, but the display keeps only four masks, so the fifth is not
        // recorded.
        Play("Day4 TV OS OS GoDadRoom Safe 1 2 3 4 5");
        AssertShows("SafeDisplay: ****\n");
        // Back removes one digit, so "****" becomes "***"; Submit with three digits leaves the
        // display unchanged.
        Play("Back Submit");
        AssertShows("SafeDisplay: ***\n");
        // Adding 9 makes four digits, 1239; submitting that wrong code clears the display and
        // leaves the panel open.
        Play("9 Submit");
        AssertShows("SafeDisplay: \n");
        Assert.True(_game.Shown("SafePanel"));
        // Only 1 2 3 4 closes the panel, disables the Safe button, starts the safe thoughts and
        // sets the BasementKey item.
        Play("1 2 3 4 Submit");
        Assert.False(_game.Shown("SafePanel"));
        AssertShows("Safe (not interactable)");
        AssertShows("OS: [DadRoom SafeWords 1/2]");
        Assert.True(GameFlagManager.Instance.GetItem("BasementKey"));
    }

    [Fact]
    public void Day4Basement_SixDifferentStepsMoveOn()
    {
        Play(Day4DadRoom + " Safe 1 2 3 4 Submit OS OS Insurance CloseUp CloseUp " + Talks("Box"));
        AssertShows("OS: [Day4_Basement OSwords 1/2]");
        Play("OS OS Draft Draft Insurance CloseUp CloseUp " + Talks("Shelf", "Tools"));
        Assert.True(GameFlagManager.Instance.GetItem("Draft"));
        Assert.Equal("Basement", Background);
        Play(Talks("Photo"));
        AssertShows("Transition: [Day4_DadArrival transitionWords 1/2]");
    }

    [Theory]
    [InlineData(true, "Die OS OS", "GAME OVER")]
    [InlineData(false, "Live OS OS", "GAME OVER")]
    [InlineData(true, "Live OS OS", "OS: [Day4_End OSwords 1/2]")]
    [InlineData(true, "Live Live OS OS", "OS: [Day4_End OSwords 1/2]")]
    public void Day4DadArrives_TheOptionAndTheTrashDecide(bool trash, string option, string outcome)
    {
        Play(Day4DadArrives);
        // The flag is set after the script has run, so it replaces whatever TakeTrash left and
        // decides the outcome of the option. Without trash, even Live ends the game.
        GameFlagManager.Instance.SetItem("Trash", trash);
        Play(option);
        AssertShows(outcome);
    }

    [Fact]
    public void Day4End_EvidenceIsDisabledWithoutItsItem()
    {
        // The Contract evidence is disabled because this path never sets that item, while Bill and
        // Draft were collected on the way.
        Play(Day4DadArrives + " Live OS OS OS OS Report OS OS ReportMom");
        AssertShows("ShowBill, ShowContract (not interactable), ShowDraft");
    }

    [Theory]
    [InlineData("Sleep", 3)]
    [InlineData("Escape", 4)]
    [InlineData("Report OS OS ReportDad ShowContract", 1)]
    [InlineData("Report OS OS ReportDad ShowDraft", 5)]
    [InlineData("Report OS OS ReportMom ShowBill", 3)]
    [InlineData("Report OS OS ReportMom ShowDraft", 2)]
    [InlineData("Report OS OS ReportBrother ShowDraft", 3)]
    [InlineData("Report OS OS ReportSister ShowBill", 3)]
    public void Day4End_EachChoiceShowsItsOwnEndingScreen(string choice, int ending)
    {
        // DayEnd starts at the final thoughts; each choice is followed by two OS clicks before its
        // ending screen.
        Play("DayEnd OS OS " + choice + " OS OS");
        // Compares the whole screen text, so the ending must replace every other element except
        // the camera button. The number picks the Ending panel, and several choices share ending
        // 3.
        Assert.Equal($"-- Background: BedRoom\nEnding{ending}: ENDING {ending}\nButtons: Camera", _game.Screen());
    }

    [Fact]
    public void Camera_TogglesTheViewfinderAndTheLookOfTheMapShown()
    {
        Play("Day2 Transition Transition Camera");
        Assert.True(_game.Shown("Viewfinder") && _game.Shown("BedRoomLook"));
        Play("Camera GoHall Camera");
        Assert.True(_game.Shown("HallLook"));
        Assert.False(_game.Shown("BedRoomLook"));
        Play("Camera");
        Assert.False(_game.Shown("Viewfinder") || _game.Shown("HallLook"));
    }

    [Fact]
    public void Talk_StepsOneLinePerClick_ClosesAfterItsLast_ReopensAtTheFirst()
    {
        Play(Day1Start + " GoIn OS OS Dad");
        AssertShows("DadTalk: [DadTalk words 1/2]");
        Assert.False(_game.Click("Dad"));
        Play("DadTalk");
        AssertShows("DadTalk: [DadTalk words 2/2]");
        Play("DadTalk");
        Assert.False(_game.Shown("DadTalk"));
        Play("Dad");
        AssertShows("DadTalk: [DadTalk words 1/2]");
    }
}

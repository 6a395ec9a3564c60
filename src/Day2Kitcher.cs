/*
 * Runs the second-day kitchen scene and its branching choice. On enable, the OS text plays, then
 * transition text, and then map 0 appears. Talk 0 counts at once, while talks 1 and 2 each open
 * their own OS text, and the end of that text is what counts. When three are counted, the sister
 * text plays and the option object appears. The died option plays a transition and then ends the
 * game. The alive option plays OS text and a transition and then advances through NextPhase.
 */
using System.Collections.Generic;
using UnityEngine;

public class Day2Kitcher : PhaseList
{
    public List<string> transitionWords;
    public List<string> transitionDiedWords;
    public List<string> transitionAliveWords;
    
    public List<string> OSwords22;
    public List<string> OSwords;
    
    public List<string> OSwordsSister;
    public List<string> OSwordsMon;
    public List<string> OSwordsBrother;

    public GameObject OptionGameObject;

    private int _currentWordCount;
    /// <summary>
    /// There are three counted talks: talk 0 directly, and talks 1 and 2 after their OS text.
    /// </summary>
    private int _finishWordCount = 3;

    private void OnEnable()
    {
        // The count and the map index are reset on every enable.
        _currentWordCount = 0;
        CurrentMap = 0;
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSwords22);
        OSManager.Instance.OnFinishWord += OnEndRead;
        if (humanTalks[0] != null &&
            humanTalks[0].TryGetComponent(out Day1HumanTalk day1HumanTalk))
        {
            // The first talk counts straight away; the OS branch inside OnFinishTalk only
            // matters when it is raised by the panel.
            day1HumanTalk.OnFinishWord += OnFinishTalk;
        }
        
        if (humanTalks[1] != null &&
            humanTalks[1].TryGetComponent(out Day1HumanTalk day1HumanTalk2))
        {
            day1HumanTalk2.OnFinishWord += OnFinishMonTalk;
        }
        
        if (humanTalks[2] != null &&
            humanTalks[2].TryGetComponent(out Day1HumanTalk day1HumanTalk3))
        {
            day1HumanTalk3.OnFinishWord += OnFinishBrotherTalk;
        }
    }

    /// <summary>
    /// Chains the opening steps: it unhooks itself and closes the OS panel before starting the
    /// transition.
    /// </summary>
    void OnEndRead()
    {
        OSManager.Instance.OnFinishWord -= OnEndRead;
        OSManager.Instance.gameObject.SetActive(false);
        
        GamePhaseManager.Instance.SetTransitionObjectActive(true);
        TransitionManager.Instance.SetWord(transitionWords);
        TransitionManager.Instance.OnFinishWord += OnFinishTransition;
    }

    private void OnFinishTransition()
    {
        TransitionManager.Instance.OnFinishWord -= OnFinishTransition;
        TransitionManager.Instance.gameObject.SetActive(false);
        mapGameObjects[0].SetActive(true);
    }
    
    /// <summary>
    /// Removing a delegate that is not subscribed does nothing in C#. When talk 0 calls this
    /// handler directly, the unhook has no effect, but the OS panel is still hidden.
    /// </summary>
    private void OnFinishTalk()
    {
        if (OSManager.Instance)
        {
            OSManager.Instance.OnFinishWord -= OnFinishTalk;
            OSManager.Instance.gameObject.SetActive(false);
        }
       
        _currentWordCount++;
        // For example, talk 0 makes the count 1, the mother's text makes it 2 and the brother's
        // text makes it 3, which calls OnFinishAllTalk.
        if (_currentWordCount == _finishWordCount)
        {
            OnFinishAllTalk();
        }
    }

    /// <summary>
    /// Shows the mother's OS text, which is counted through OnFinishTalk when it ends.
    /// </summary>
    public void OnFinishMonTalk()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(this.OSwordsMon);
        OSManager.Instance.OnFinishWord += OnFinishTalk;
    }
    
    /// <summary>
    /// Same as the mother's branch, using the brother's words.
    /// </summary>
    public void OnFinishBrotherTalk()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(this.OSwordsBrother);
        OSManager.Instance.OnFinishWord += OnFinishTalk;
    }
    
    /// <summary>
    /// The sister text plays only after all three talks are counted, and its end shows the options.
    /// </summary>
    private void OnFinishAllTalk()
    {   
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(this.OSwordsSister);
        OSManager.Instance.OnFinishWord += EnableOptions;
    }

    private void EnableOptions()
    {
        OSManager.Instance.OnFinishWord -= EnableOptions;
        OSManager.Instance.gameObject.SetActive(false);
        OptionGameObject.SetActive(true);
    }

    /// <summary>
    /// Map 0 is hidden right away, while the died transition plays.
    /// </summary>
    public void DiedOption()
    {
        GamePhaseManager.Instance.SetTransitionObjectActive(true);
        TransitionManager.Instance.SetWord(transitionDiedWords);
        TransitionManager.Instance.OnFinishWord += OnDied;
        mapGameObjects[0].SetActive(false);
    }

    public override void SetThisPhaseActive(bool active)
    {
        SetCurrentBeginBG(bgName);
    }

    /// <summary>
    /// Unhooks itself before ending the game.
    /// </summary>
    private void OnDied()
    {
        TransitionManager.Instance.OnFinishWord -= OnDied;
        GamePhaseManager.Instance.GameOver();
    }

    public override void ChangeMap(int newMap)
    {
        // The current map is hidden before the new one is shown, and CurrentMap is updated last.
        mapGameObjects[CurrentMap].SetActive(false);
        mapGameObjects[newMap].SetActive(true);
        if (mapGameObjects[newMap].TryGetComponent(out CurrentPhaseMap phaseMap))
        {
            SetCurrentBeginBG(phaseMap.bgName);
        }
        CurrentMap = newMap;
    }

    public void AliveOption()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSwords);
        // The options stay shown under the thoughts: a second click must not hook OnAlive twice.
        OSManager.Instance.OnFinishWord -= OnAlive;
        OSManager.Instance.OnFinishWord += OnAlive;
    }

    /// <summary>
    /// Moves from the alive OS text into the alive transition and hides map 0. NextPhase runs only
    /// when that transition ends.
    /// </summary>
    private void OnAlive()
    {
        OSManager.Instance.OnFinishWord -= OnAlive;
        OSManager.Instance.gameObject.SetActive(false);
        GamePhaseManager.Instance.SetTransitionObjectActive(true);
        TransitionManager.Instance.SetWord(transitionAliveWords);
        mapGameObjects[0].SetActive(false);
        TransitionManager.Instance.OnFinishWord += NextPhase;
    }

    /// <summary>
    /// Unhooks itself, because OnAlive hooked it to the transition event, and closes the transition
    /// panel before base.NextPhase.
    /// </summary>
    public override void NextPhase()
    {
        TransitionManager.Instance.OnFinishWord -= NextPhase;
        TransitionManager.Instance.gameObject.SetActive(false);
        base.NextPhase();
    }
    
    public override void SetCameraLook(bool isLook)
    {
        if (mapGameObjects[CurrentMap] != null &&
            mapGameObjects[CurrentMap].TryGetComponent(out CurrentPhaseMap phaseMap))
        {
            phaseMap.cameraLook[0].SetActive(isLook);
        }
    }
}

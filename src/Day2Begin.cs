/*
 * Runs the second-day opening scene. On enable it unhooks GamePhaseManager.StartGame from the
 * transition event, plays this scene's transition, and hooks every talk object's finish-word
 * event. When the transition ends, map 0 is shown. Only talk finish events are counted, and on the
 * sixth one NextPhase hides every map and asks GamePhaseManager to advance. The close-ups only
 * open and close their panel, and OnFinishLook only sets a flag. ChangeMap swaps the visible map
 * and takes its background.
 */
using System.Collections.Generic;
using UnityEngine;


public class Day2Begin : PhaseList
{
    public List<string> TransitionWords;
    public List<string> passportWords;
    public List<string> familyPortraitWords;
    public List<CloseUpObject> CloseUpGameObjects;

    private int _currentWordCount = 0;
    /// <summary>
    /// Only Day1HumanTalk finish-word events add to this count.
    /// </summary>
    private int _finishWordCount = 6;
    
    
    private bool _isPassportBeRead = false;
    private bool _isFamilyBeRead = false;
    private bool _isOldCameraLook = false;
    
    private void OnEnable()
    {
        // Guarded because the instance may not exist yet; removing StartGame means that finishing
        // this transition does not also call it.
        if (TransitionManager.Instance)
        {
            TransitionManager.Instance.OnFinishWord -= GamePhaseManager.Instance.StartGame;
        }
        
        GamePhaseManager.Instance.SetTransitionObjectActive(true);
        TransitionManager.Instance.SetWord(TransitionWords);
        TransitionManager.Instance.OnFinishWord += OnFinishTransition;
        
        foreach (var talkObject in humanTalks)
        {
            if (talkObject.TryGetComponent(out Day1HumanTalk day1HumanTalk))
            {
                day1HumanTalk.OnFinishWord += ReceiverFinishTalk;
            }
        }
    }

    private void OnFinishTransition()
    {
        mapGameObjects[0].SetActive(true);
        TransitionManager.Instance.OnFinishWord -= OnFinishTransition;
        TransitionManager.Instance.gameObject.SetActive(false);
    }
    
    public override void SetThisPhaseActive(bool active)
    {
        CurrentMap = 0;
        
        // Map 0 is hidden here and is shown only when the transition ends.
        mapGameObjects[0].SetActive(false);
        SetCurrentBeginBG(bgName);
    }

    public override void ChangeMap(int newMap)
    {
        // The current map is hidden before the new one is shown, so passing the same index hides
        // it and shows it again. The background changes only when the new map has a
        // CurrentPhaseMap.
        mapGameObjects[CurrentMap].SetActive(false);
        mapGameObjects[newMap].SetActive(true);
        if (mapGameObjects[newMap].TryGetComponent(out CurrentPhaseMap currentPhaseMap))
        {
            SetCurrentBeginBG(currentPhaseMap.bgName);
        }
        CurrentMap = newMap;
    }

    public override void ReceiverFinishTalk()
    {
        _currentWordCount++;
       
        // Tested with ==, so the sixth finish-word event advances the phase and later ones do not.
        if (_currentWordCount == _finishWordCount)
        {
            NextPhase();
        }
    }

    /// <summary>
    /// Calls GamePhaseManager.Instance.NextPhase directly instead of base.NextPhase, after hiding
    /// every map.
    /// </summary>
    public override void NextPhase()
    {
        foreach (var map in mapGameObjects)
        {
            map.SetActive(false);
        }
        GamePhaseManager.Instance.NextPhase();
    }

    public void PassportCloseUp()
    {
        GamePhaseManager.Instance.SetCloseUpObjectActive(true);
        CloseUpManager.Instance.EnableCloseUp(CloseUpGameObjects[0],passportWords);
        
        CloseUpManager.Instance.OnFinishWord += OnFinishPassport;
    }

    /// <summary>
    /// Closes the panel only; reading the passport does not change the count.
    /// </summary>
    private void OnFinishPassport()
    {
        CloseUpManager.Instance.OnFinishWord -= OnFinishPassport;
        CloseUpManager.Instance.gameObject.SetActive(false);
    }
    public void FamilyPortraitCloseUp()
    {
        GamePhaseManager.Instance.SetCloseUpObjectActive(true);
        CloseUpManager.Instance.EnableCloseUp(CloseUpGameObjects[1],familyPortraitWords);
        
        CloseUpManager.Instance.OnFinishWord += OnFinishFamily;
    }
    private void OnFinishFamily()
    {
        CloseUpManager.Instance.OnFinishWord -= OnFinishFamily;
        CloseUpManager.Instance.gameObject.SetActive(false);
    }
    /// <summary>
    /// Sets a flag that nothing else in this scene reads.
    /// </summary>
    public void OnFinishLook()
    {
        if (!_isOldCameraLook)
        {
            _isOldCameraLook = true;
        }
    }
    
    public override void SetCameraLook(bool isLook)
    {
        // Uses the current map's first camera view, so it follows the map chosen by ChangeMap.
        if (mapGameObjects[CurrentMap] != null &&
            mapGameObjects[CurrentMap].TryGetComponent(out CurrentPhaseMap phaseMap))
        {
            phaseMap.cameraLook[0].SetActive(isLook);
        }
    }
}

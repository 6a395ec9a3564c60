/*
 * Runs the first-day sister-arrival scene. Enabling it plays transition text, and when that text
 * ends it shows map 0 and closes the transition panel. The talk on humanTalks[0] leads to the
 * first OS text, whose end reveals sisterText. The talk on humanTalks[1] leads to the second OS
 * text, whose end advances the phase.
 */
using System.Collections.Generic;
using UnityEngine;

public class Day1SisterArriver : PhaseList
{
    public List<string> tranitionWords;
    public List<string> OS1Words;
    public List<string> OS2Words;

    public GameObject sisterText;
    
    private void OnEnable()
    {
        GamePhaseManager.Instance.SetTransitionObjectActive(true);
        TransitionManager.Instance.SetWord(tranitionWords);
        TransitionManager.Instance.OnFinishWord += OnFinishTransition;
        // Both hooks use OnFinishTalk rather than OnFinishWord; each talk object without a
        // Day1HumanTalk simply gets no hook.
        if (humanTalks[0].TryGetComponent(out Day1HumanTalk humanTalk))
        {
            humanTalk.OnFinishTalk += ReceiverFinishTalk;
        }
        
        if (humanTalks[1].TryGetComponent(out Day1HumanTalk day1HumanTalk))
        {
            day1HumanTalk.OnFinishTalk += ReceiverFinishTalk2;
        }
    }

    private void OnFinishTransition()
    {
        TransitionManager.Instance.OnFinishWord -= OnFinishTransition;
        mapGameObjects[0].SetActive(true);
        TransitionManager.Instance.gameObject.SetActive(false);
    }
 
    public override void SetThisPhaseActive(bool active)
    {
        SetCurrentBeginBG(bgName);
    }

    /// <summary>
    /// Overrides the base talk receiver so that the first talk shows OS1Words.
    /// </summary>
    public override void ReceiverFinishTalk()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(this.OS1Words);
        OSManager.Instance.OnFinishWord += OnFinishOS1;
    }
    
    private void OnFinishOS1()
    {
        OSManager.Instance.OnFinishWord -= OnFinishOS1;
        OSManager.Instance.gameObject.SetActive(false);
        // sisterText appears only after the first OS text has been read.
        sisterText.SetActive(true);
    }

    public void ReceiverFinishTalk2()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(this.OS2Words);
        OSManager.Instance.OnFinishWord += OnFinishOS2;
    }
    
    /// <summary>
    /// The handler unhooks itself and closes the OS panel before calling NextPhase.
    /// </summary>
    private void OnFinishOS2()
    {
        OSManager.Instance.OnFinishWord -= OnFinishOS2;
        OSManager.Instance.gameObject.SetActive(false);
        NextPhase();
    }

    public override void SetCameraLook(bool isLook)
    {
        if (mapGameObjects[0] != null &&
            mapGameObjects[0].TryGetComponent(out CurrentPhaseMap phaseMap))
        {
            phaseMap.cameraLook[0].SetActive(isLook);
        }
    }
}

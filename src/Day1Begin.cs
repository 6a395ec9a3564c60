/*
 * Runs the first-day opening scene. Enabling it shows the camera object, and SetThisPhaseActive
 * shows map 0 and sets the background. Each ChangeMap runs the base behaviour, plays the OS text
 * and hooks ReceiverFinishTalk and EndTalk on every talk object that has a Day1HumanTalk.
 * ReceiverFinishTalk counts finished words until the count reaches finishWordCount. NextPhase then
 * unhooks everything that ChangeMap added before it calls the base.
 */
using System.Collections.Generic;
using UnityEngine;

public class Day1Begin : PhaseList
{
    public List<string> OSwords;

    public GameObject CameraGameobject;
    /// <summary>
    /// This value can be changed in the inspector. ReceiverFinishTalk tests with ==, so the phase
    /// advances only on the call that makes the count exactly equal to it.
    /// </summary>
    public int finishWordCount = 4;
    public int currentWordCount;
    public GameObject _image;
    

    private void OnEnable()
    {
        CameraGameobject.SetActive(true);
    }

    /// <summary>
    /// Raised through OnFinishTalk; it hides _image.
    /// </summary>
    public void EndTalk()
    {
        _image.SetActive(false);
    }

    public override void ReceiverFinishTalk()
    {
        currentWordCount++;
        if (currentWordCount == finishWordCount)
        {
            NextPhase();
        }
    }

    /// <summary>
    /// Stays hooked across OS readings until NextPhase unhooks it.
    /// </summary>
    private void OnFinishOS()
    {
        OSManager.Instance.gameObject.SetActive(false);
    }


    public override void SetThisPhaseActive(bool active)
    {
        mapGameObjects[0].SetActive(active);
        CurrentMap = 0;
        
        SetCurrentBeginBG(bgName); 
    }

    public override void ChangeMap(int newMap)
    {
        base.ChangeMap(newMap);
        GamePhaseManager.Instance.SetOSActive(true);
        CurrentMap = newMap;
        
        // Each handler is removed before it is added, so repeated map changes hook it once.
        OSManager.Instance.OnFinishWord -= OnFinishOS;
        OSManager.Instance.OnFinishWord += OnFinishOS;
        // With an empty OSwords list the OS panel is still switched on, but SetWord is not called.
        if (this.OSwords.Count > 0)
        {
            OSManager.Instance.SetWord(this.OSwords);
        }
        // 执行对话
    
        foreach (var talkObject in humanTalks)
        {
            // Objects without a Day1HumanTalk stay active after this loop; objects that have one
            // are hooked and then switched off again.
            talkObject.SetActive(true);
            if (talkObject.TryGetComponent(out Day1HumanTalk day1HumanTalk))
            {
                day1HumanTalk.OnFinishWord -= ReceiverFinishTalk;
                day1HumanTalk.OnFinishWord += ReceiverFinishTalk;
                
                day1HumanTalk.OnFinishTalk -= EndTalk;
                day1HumanTalk.OnFinishTalk += EndTalk;
                talkObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Unhooks the OS handler and every talk handler before calling base.NextPhase.
    /// </summary>
    public override void NextPhase()
    {
        OSManager.Instance.OnFinishWord -= OnFinishOS;
        
        foreach (var talkObject in humanTalks)
        {
            if (talkObject.TryGetComponent(out Day1HumanTalk day1HumanTalk))
            {
                day1HumanTalk.OnFinishWord -= ReceiverFinishTalk;
                day1HumanTalk.OnFinishTalk -= EndTalk;
            }
        }
        base.NextPhase();
    }
    
    public override void SetCameraLook(bool isLook)
    {
        // The camera look is delegated to entry 0 of the current map's CurrentPhaseMap, if that
        // map has one.
        if (mapGameObjects[CurrentMap].TryGetComponent(out CurrentPhaseMap phaseMap))
        {
            phaseMap.SetCameraLook(0,isLook);
        }
    }
}

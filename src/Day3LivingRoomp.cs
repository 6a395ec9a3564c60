/*
 * Runs the third-day living-room scene in two stages. When the talk on humanTalks[0] finishes,
 * OSwords plays, and its end swaps to humanTalks[1] and sets _currentPhase to 1. When the second
 * talk finishes, OSwords2 plays, and its end advances the phase. SetCameraLook uses _currentPhase
 * to choose which camera view of the current map to toggle.
 */
using System.Collections.Generic;
using UnityEngine;

public class Day3LivingRoomp : PhaseList
{
    /// <summary>
    /// Holds 0 during the first talk and 1 after it, and serves as the index into the map's
    /// cameraLook list.
    /// </summary>
    private int _currentPhase;
    public List<string> OSwords;
    public List<string> OSwords2;
    private void OnEnable()
    {
        CurrentMap = 0;
        // Reset on each enable, so the first camera view is used again.
        _currentPhase = 0;
        if (humanTalks[0].TryGetComponent(out Day1HumanTalk day1HumanTalk))
        {
            day1HumanTalk.OnFinishWord += OnTalkEnd;
        }

        if (humanTalks[1].TryGetComponent(out Day1HumanTalk day1HumanTalk1))
        {
            day1HumanTalk1.OnFinishWord += OnTalk2End;
        }
    }

    public void OnTalkEnd()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSwords);
        OSManager.Instance.OnFinishWord += OnOSEnd;
    }

    void OnOSEnd()
    {
        OSManager.Instance.OnFinishWord -= OnOSEnd;
        OSManager.Instance.gameObject.SetActive(false);
        // Swapping the talk objects makes only the second conversation available.
        humanTalks[0].SetActive(false);
        humanTalks[1].SetActive(true);
        _currentPhase = 1;
    }
    
    public void OnTalk2End()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSwords2);
        OSManager.Instance.OnFinishWord += OnOSEnd2;
    }

    void OnOSEnd2()
    {
        OSManager.Instance.OnFinishWord -= OnOSEnd2;
        OSManager.Instance.gameObject.SetActive(false);
        NextPhase();
    }
    
    public override void SetThisPhaseActive(bool active)
    {
        // Every map is shown or hidden together, and the background is set either way.
        if (mapGameObjects.Count > 0)
        {
            foreach (var map in mapGameObjects)
            {
                map.SetActive(active);
            }
        }
        SetCurrentBeginBG(bgName);
    }

    public override void SetCameraLook(bool isLook)
    {
        Debug.Log("CurrentMap + " + CurrentMap);
        Debug.Log("_currentPhase + " + _currentPhase);
        if (mapGameObjects[CurrentMap] != null &&
            mapGameObjects[CurrentMap].TryGetComponent(out CurrentPhaseMap phaseMap))
        {
            // Entry 1 is used after the first OS text, so the map needs at least two camera views
            // by then.
            phaseMap.cameraLook[_currentPhase].SetActive(isLook);
        }
    }
}

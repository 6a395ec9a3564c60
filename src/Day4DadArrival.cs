/*
 * Runs the dad's arrival on day 4. Enabling plays transition text, and its end shows the first
 * map. When the first human talk ends, an option panel appears. The died option plays OSword and
 * calls GameOver. The alive option checks the "Trash" flag: if it is unset it plays OSword2 and
 * ends the game, otherwise it plays OSword3 and moves to the next phase. Each OS handler unhooks
 * itself before hiding the OS object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Day4DadArrival : PhaseList
{
    public List<string> transitionWords;
    public List<string> OSword;
    public List<string> OSword2;
    public List<string> OSword3;
    
    public GameObject optionObject;

    void OnEnable()
    {
        // 当接收到talk结束的时候，就将向玩家显示选项
        if (humanTalks[0].TryGetComponent<Day1HumanTalk>(out var talk))
        {
            // OnFinishTalk fires on every completion of the talk, so replaying it shows the
            // options again.
            talk.OnFinishTalk += OnTalkEnd;
        }
        
        GamePhaseManager.Instance.SetTransitionObjectActive(true);
        TransitionManager.Instance.SetWord(transitionWords);
        TransitionManager.Instance.OnFinishWord += OnFinishTransition;
    }

    private void OnTalkEnd()
    {
        optionObject.SetActive(true);
    }

    private void OnFinishTransition()
    {
        TransitionManager.Instance.OnFinishWord -= OnFinishTransition;
        TransitionManager.Instance.gameObject.SetActive(false);
        mapGameObjects[0].SetActive(true);
    }

    /// <summary>
    /// Neither active nor the maps are touched here. The map appears only after the transition text
    /// ends, in OnFinishTransition.
    /// </summary>
    public override void SetThisPhaseActive(bool active)
    {
        SetCurrentBeginBG(bgName);
        CurrentMap = (int)bgName;
    }

    public void ChooseDiedOption()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSword);
        OSManager.Instance.OnFinishWord += DiedEnd;
    }
    
    public void DiedEnd()
    {
        OSManager.Instance.OnFinishWord -= DiedEnd;
        OSManager.Instance.gameObject.SetActive(false);
        GamePhaseManager.Instance.GameOver();
    }

    public void ChooseAliveOption()
    {
        // 如果没有扔垃圾则触发do不动的结束方式
        if (!GameFlagManager.Instance.GetItem("Trash"))
        {
            GamePhaseManager.Instance.SetOSActive(true);
            OSManager.Instance.SetWord(OSword2);
            // The options stay shown under the thoughts: a second click must not hook twice.
            OSManager.Instance.OnFinishWord -= DiedEnd2;
            OSManager.Instance.OnFinishWord += DiedEnd2;
        }
        else
        {
            GamePhaseManager.Instance.SetOSActive(true);
            OSManager.Instance.SetWord(OSword3);
            OSManager.Instance.OnFinishWord -= AliveEnd;
            OSManager.Instance.OnFinishWord += AliveEnd;
        }
    }

    private void DiedEnd2()
    {
        OSManager.Instance.OnFinishWord -= DiedEnd2;
        OSManager.Instance.gameObject.SetActive(false);
        GamePhaseManager.Instance.GameOver();
    }
    
    private void AliveEnd()
    {
        OSManager.Instance.OnFinishWord -= AliveEnd;
        OSManager.Instance.gameObject.SetActive(false);
        NextPhase();
    }
    
    /// <summary>
    /// Always reads the first map instead of indexing by CurrentMap, which here holds the bgName
    /// value rather than a map position.
    /// </summary>
    public override void SetCameraLook(bool isLook)
    {
        if (mapGameObjects[0] != null)
        {
            if (mapGameObjects[0].TryGetComponent<CurrentPhaseMap>(out var map))
            {
                // 将范围显示都打开
                map.cameraLook[0].SetActive(isLook);
            }
        }
    }
}

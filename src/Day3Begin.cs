/*
 * Runs the third-day opening scene. On enable it unhooks StartGame from the transition event,
 * resets the two read flags, shows map 0 and hooks each talk object's finish-word event. Talk
 * finishes and the first reading of each of the two close-ups add to one count. Every increment
 * checks whether the count equals six, and if so, Oswords2 plays and its end advances the phase.
 * The door button plays a separate OS text that reveals mapButton.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Day3Begin : PhaseList
{
    public List<string> OSwords;
    public List<string> Oswords2;
    
    public List<string> healthWords;
    public List<string> togetherPhotoWords;
    public List<CloseUpObject> CloseUpGameObjects;
    public GameObject mapButton;
    public GameObject healthGameObject;
    public GameObject togetherGameObject;

    private int _currentWordCount = 0;
    /// <summary>
    /// The count is made up of every talk finish-word event plus one for each close-up read for the
    /// first time.
    /// </summary>
    private int _finishWordCount = 6;
    
    private bool _isHealthBeRead = false;
    private bool _istogetherPhotoBeRead = false;
    
    
    private void OnEnable()
    {
        if (TransitionManager.Instance)
        {
            TransitionManager.Instance.OnFinishWord -= GamePhaseManager.Instance.StartGame;
        }
        // Only the read flags are reset here; _currentWordCount keeps its value across enables.
        _isHealthBeRead = false;
        _istogetherPhotoBeRead = false;
        mapGameObjects[0].SetActive(true);
        SetCurrentBeginBG(bgName);
        CurrentMap = 0;
        
        // 订阅对话进度
        foreach (var talkObject in humanTalks)
        {
            // Null entries and objects without a Day1HumanTalk are skipped.
            if (talkObject != null &&
                talkObject.TryGetComponent(out Day1HumanTalk day1HumanTalk))
            {
                day1HumanTalk.OnFinishWord += OnFinishTalk;
            }
        }
    }

    private void OnFinishTalk()
    {
        // Talk finishes have no once-only flag, so each event adds one.
        _currentWordCount++;
        OnEnableOS();
    }

    public override void SetThisPhaseActive(bool active)
    {
        mapGameObjects[0].SetActive(active);
    }

    public void ButtonOnDoor()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(this.OSwords);

        OSManager.Instance.OnFinishWord += OnFinishOS;
    }

    /// <summary>
    /// mapButton becomes visible only after the door OS text is read.
    /// </summary>
    void OnFinishOS()
    {
        OSManager.Instance.OnFinishWord -= OnFinishOS;
        OSManager.Instance.gameObject.SetActive(false);
        mapButton.SetActive(true);
    }

    public void healthCloseUp()
    {
        GamePhaseManager.Instance.SetCloseUpObjectActive(true);
        CloseUpManager.Instance.EnableCloseUp(CloseUpGameObjects[0],healthWords);
        
        CloseUpManager.Instance.OnFinishWord += OnFinishHealth;
    }

    private void OnFinishHealth()
    {
        CloseUpManager.Instance.OnFinishWord -= OnFinishHealth;
        CloseUpManager.Instance.gameObject.SetActive(false);
        // The close-up button is made interactable again after every reading, not only the first.
        if (healthGameObject.TryGetComponent(out Button buttonHealth))
        {
            buttonHealth.interactable = true;
        }
        // The first reading adds one and rechecks the threshold; later readings only close the
        // panel.
        if (!_isHealthBeRead)
        {
            _currentWordCount++;
            Debug.Log(_currentWordCount);
            _isHealthBeRead = true;
            OnEnableOS();
        }
    }
    public void togetherPhotoCloseUp()
    {
        GamePhaseManager.Instance.SetCloseUpObjectActive(true);
        CloseUpManager.Instance.EnableCloseUp(CloseUpGameObjects[1],togetherPhotoWords);
        CloseUpManager.Instance.OnFinishWord += OnFinishTogetherPhoto;
    }
    private void OnFinishTogetherPhoto()
    {
        CloseUpManager.Instance.OnFinishWord -= OnFinishTogetherPhoto;
        CloseUpManager.Instance.gameObject.SetActive(false);
        if (togetherGameObject.TryGetComponent(out Button buttonTogetherPhoto))
        {
            buttonTogetherPhoto.interactable = true;
        }
        if (!_istogetherPhotoBeRead)
        {
            _currentWordCount++;
            Debug.Log(_currentWordCount);
            _istogetherPhotoBeRead = true;
            OnEnableOS();
        }
    }

    void OnEnableOS()
    {
        // Tested with ==, so the final OS text plays once, on the increment that makes the count
        // exactly six, such as four talk events plus both close-ups.
        if (_currentWordCount == _finishWordCount)
        {
            GamePhaseManager.Instance.SetOSActive(true);
            OSManager.Instance.SetWord(this.Oswords2);
            OSManager.Instance.OnFinishWord += OnOsEnd;
        }
    }

    /// <summary>
    /// Unhooks itself and closes the OS panel before advancing.
    /// </summary>
    void OnOsEnd()
    {
        OSManager.Instance.OnFinishWord -= OnOsEnd;
        OSManager.Instance.gameObject.SetActive(false);
        NextPhase();
    }

    public override void ChangeMap(int newMap)
    {
        // The current map is hidden first, and the background changes only when the new map has a
        // CurrentPhaseMap.
        mapGameObjects[CurrentMap].SetActive(false);
        mapGameObjects[newMap].SetActive(true);
        if (mapGameObjects[newMap].TryGetComponent(out CurrentPhaseMap phaseMap))
        {
            SetCurrentBeginBG(phaseMap.bgName);
        }
        CurrentMap = newMap;
    }
}

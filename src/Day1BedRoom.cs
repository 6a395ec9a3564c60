/*
 * Runs the first-day bedroom scene. Enabling it plays transition text, and when that text ends it
 * shows map 0 and closes the transition panel. Three items then move the scene on: the passport
 * close-up, the family-portrait close-up and the finish of the talk on humanTalks[0]. Each item is
 * counted once through its own flag. Every first count calls NextPhase, and that override passes
 * to the base only once all three items are counted.
 */
using System.Collections.Generic;
using UnityEngine;

public class Day1BedRoom : PhaseList
{
    public List<string> transtionWords;
    public List<string> passportWords;
    public List<string> familyPortraitWords;
    public List<CloseUpObject> CloseUpGameObjects;

    private int _currentWordCount = 0;
    /// <summary>
    /// The number of distinct items needed before the scene advances: passport, family portrait and
    /// the first talk object.
    /// </summary>
    private int _finishWordCount = 3;
    
    /// <summary>
    /// The three flags record which items have already been counted, so re-reading an item closes
    /// its panel without counting it again.
    /// </summary>
    private bool _isPassportBeRead = false;
    private bool _isFamilyBeRead = false;
    private bool _isOldCameraLook = false;   
    
    private void OnEnable()
    {
        // The transition panel is switched on before its words are set and its finish event is
        // hooked.
        GamePhaseManager.Instance.SetTransitionObjectActive(true);
        TransitionManager.Instance.SetWord(transtionWords);
        TransitionManager.Instance.OnFinishWord += OnFinishTransition;

        // The count is reset with the flags, so re-entering the scene cannot count an item twice.
        _currentWordCount = 0;
        _isPassportBeRead = false;
        _isFamilyBeRead = false;
        _isOldCameraLook = false;
        // If humanTalks[0] has no Day1HumanTalk, OnFinishLook is never hooked, the count stops at
        // two and the scene cannot advance.
        if (humanTalks[0].TryGetComponent(out Day1HumanTalk day1HumanTalk))
        {
            day1HumanTalk.OnFinishWord += OnFinishLook;
        }
    }

    /// <summary>
    /// Removes itself first, so later transition text does not reopen map 0.
    /// </summary>
    private void OnFinishTransition()
    {
        TransitionManager.Instance.OnFinishWord -= OnFinishTransition;
        mapGameObjects[0].SetActive(true);
        TransitionManager.Instance.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// The active argument is ignored; only the starting background is set.
    /// </summary>
    public override void SetThisPhaseActive(bool active)
    {
        SetCurrentBeginBG(bgName);
    }

    public void PassportCloseUp()
    {
        // The close-up panel is switched on before EnableCloseUp is called on it, and
        // OnFinishPassport is hooked afterwards.
        GamePhaseManager.Instance.SetCloseUpObjectActive(true);
        CloseUpManager.Instance.EnableCloseUp(CloseUpGameObjects[0],passportWords);
        CloseUpManager.Instance.OnFinishWord += OnFinishPassport;
    }

    /// <summary>
    /// The handler unhooks itself, so a later close-up of another item does not run it too.
    /// </summary>
    private void OnFinishPassport()
    {
        CloseUpManager.Instance.OnFinishWord -= OnFinishPassport;
        CloseUpManager.Instance.gameObject.SetActive(false);
        if (!_isPassportBeRead)
        {
            _currentWordCount++;
            _isPassportBeRead = true;
            // For example, if the passport is read first, the count becomes 1, and NextPhase
            // returns without advancing.
            NextPhase();
        }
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
        // Like the passport, the portrait closes its panel on every reading but counts only the
        // first time.
        if (!_isFamilyBeRead)
        {
            _currentWordCount++;
            _isFamilyBeRead = true;
            NextPhase();
        }
    }

    /// <summary>
    /// Counts the finish of the talk on humanTalks[0] once and then runs the same threshold check
    /// as the close-ups.
    /// </summary>
    public void OnFinishLook()
    {
        if (!_isOldCameraLook)
        {
            _currentWordCount++;
            _isOldCameraLook = true;
            NextPhase();
        }
        
    }

    /// <summary>
    /// The third distinct item brings the count to 3, which meets the threshold and reaches
    /// base.NextPhase.
    /// </summary>
    public override void NextPhase()
    {
        if (_currentWordCount >= _finishWordCount)
        {
            base.NextPhase();
        }
    }

    public override void SetCameraLook(bool isLook)
    {
        if (isLook)
        {
            cameraLook.SetActive(true);
            // Reparenting under the close-up panel keeps the camera view visible while that
            // overlay is active. CloseUpManager.Instance is only set once the panel has been shown.
            cameraLook.transform.SetParent(GamePhaseManager.Instance.closeUpObject.transform);
        }
        else
        {
            cameraLook.SetActive(false);
            // When hidden, the camera view is put back under this phase object.
            this.cameraLook.transform.SetParent(transform);
        }
    }
}

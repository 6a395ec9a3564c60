/*
 * Runs the fourth-day basement scene. Its count takes one for each talk finish-word event, one for
 * the first insurance close-up and one for the first OptionEnd. When the count reaches exactly six
 * it advances the phase. The talk on specialGameObject opens OS text, and the end of that text
 * reveals buttonGameObject. TakeOption records the Draft flag in GameFlagManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Day4Basement : PhaseList
{
    public List<CloseUpObject> CloseUpGameObjects;
    public List<string> insuranceWords;
    public GameObject insuranceGameObject;
    
    public List<string> OSwords;
    public GameObject specialGameObject;
    
    public GameObject buttonGameObject;

    private int _currentWordCount;
    /// <summary>
    /// The sources that add to the count are talk finishes, the insurance close-up once and
    /// OptionEnd once.
    /// </summary>
    private int _finishWordCount = 6;
    
    /// <summary>
    /// Makes sure the insurance close-up counts only on its first reading.
    /// </summary>
    private bool _isInsuranceBeRead;
    /// <summary>
    /// Set by the first OptionEnd, so the choice counts once.
    /// </summary>
    private bool _isBeOption;
    

    private void OnEnable()
    {
        foreach (var talkObject in humanTalks)
        {
            if (talkObject.TryGetComponent(out Day1HumanTalk day1HumanTalk1))
            {
                day1HumanTalk1.OnFinishWord += OnFinishTalk;
            }
        }
        
        // specialGameObject's finish opens the OS text instead of adding to the count.
        if (specialGameObject.TryGetComponent(out Day1HumanTalk day1HumanTalk))
        {
            day1HumanTalk.OnFinishWord += OnEnableOS;
        }
    }

    void OnEnableOS()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSwords);
        OSManager.Instance.OnFinishWord += OnFinishOS;
    }

    private void OnFinishOS()
    {
        OSManager.Instance.OnFinishWord -= OnFinishOS;
        OSManager.Instance.gameObject.SetActive(false);
        // buttonGameObject is revealed only after the special OS text is read.
        buttonGameObject.SetActive(true);
    }

    public void OptionEnd()
    {
        if (!_isBeOption)
        {
            _isBeOption = true;
            _currentWordCount++;
            CheckIsOver();
        }
       
    }

    /// <summary>
    /// Sets the Draft item to true; it does not change the count.
    /// </summary>
    public void TakeOption()
    {
        GameFlagManager.Instance.SetItem("Draft",true);
    }

    public void InsuranceCloseUp()
    {
        GamePhaseManager.Instance.SetCloseUpObjectActive(true);
        CloseUpManager.Instance.EnableCloseUp(CloseUpGameObjects[0],insuranceWords);
        
        CloseUpManager.Instance.OnFinishWord += OnFinishInsurance;
    }

    private void OnFinishInsurance()
    {
        CloseUpManager.Instance.OnFinishWord -= OnFinishInsurance;
        CloseUpManager.Instance.gameObject.SetActive(false);
        
        // The insurance button is made interactable again after every reading.
        if (insuranceGameObject.TryGetComponent(out Button buttonInsurance))
        {
            buttonInsurance.interactable = true;
        }

        if (!_isInsuranceBeRead)
        {
            _currentWordCount++;
            _isInsuranceBeRead = true;
            Debug.Log(_currentWordCount);
            CheckIsOver();
        }
        
    }

    /// <summary>
    /// Talk finishes have no once-only flag, so each event adds one.
    /// </summary>
    private void OnFinishTalk()
    {
        _currentWordCount++;
        CheckIsOver();
    }

    public void CheckIsOver()
    {
        // == advances once, at exactly six; later increments do not call NextPhase again.
        if (_currentWordCount == _finishWordCount)
        {
            NextPhase();
        }
    }

    public override void SetCameraLook(bool isLook)
    {
        // Always uses map 0's first camera view.
        if (mapGameObjects[0] != null &&
            mapGameObjects[0].TryGetComponent(out CurrentPhaseMap phaseMap))
        {
            phaseMap.cameraLook[0].SetActive(isLook);
        }
    }
}

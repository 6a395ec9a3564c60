/*
 * Plays the day 4 ending. An opening OS text leads to a three-choice panel. Sleep and escape play
 * their text, then call GameEnd with 3 or 4. Report plays its text, then shows humanPanel.
 * HumanOption stores the chosen person and shows reportButtonPanel, and EndOption combines that
 * stored person with the button pressed to pick one ending text and its GameEnd number. Every OS
 * handler removes itself before hiding OSManager's object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Day4End : PhaseList
{
    public List<string> OSwords;
    public List<string> OSWordsSleep;
    public List<string> OSWordsEscape;
    public List<string> OSwordsReport;
    public List<string> OSWordsEnd1;
    public List<string> OSWordsEnd2;
    public List<string> OSWordsEnd3;
    public List<string> OSWordsEnd4;
    public List<string> OSWordsEnd5;
    public List<string> OSWordsEnd6;
    public GameObject buttonPanel;
    public GameObject humanPanel;
    public GameObject reportButtonPanel;

    /// <summary>
    /// Written by HumanOption and read by EndOption. It stays 0 until a person is picked.
    /// </summary>
    private int humanIndex; // 选中人的下表
    private void OnEnable()
    {
        // 如果不为空，则移除之前的事件
        if (TransitionManager.Instance)
        {
            // As in the opening phase, detaches StartGame so the transition's finish cannot start
            // the game again here.
            TransitionManager.Instance.OnFinishWord -= GamePhaseManager.Instance.StartGame;
        }
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSwords);
        OSManager.Instance.OnFinishWord += OnOSEnd;
    }

    // 文件看完之后会出现选项
    private void OnOSEnd()
    {
        OSManager.Instance.OnFinishWord -= OnOSEnd;
        OSManager.Instance.gameObject.SetActive(false);
        buttonPanel.SetActive(true);
    }

    public void SleepOption()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSWordsSleep);
        OSManager.Instance.OnFinishWord += OnOSSleepEnd;
    }

    private void OnOSSleepEnd()
    {
        OSManager.Instance.OnFinishWord -= OnOSSleepEnd;
        OSManager.Instance.gameObject.SetActive(false);
        // Ending 3 is shared with the mother's first, brother and sister branches.
        GamePhaseManager.Instance.GameEnd(3);
    }
    
    public void EscapeOption()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSWordsEscape);
        OSManager.Instance.OnFinishWord += OnOSEscapeEnd;
    }

    private void OnOSEscapeEnd()
    {
        OSManager.Instance.OnFinishWord -= OnOSEscapeEnd;
        OSManager.Instance.gameObject.SetActive(false);
        GamePhaseManager.Instance.GameEnd(4);
    }
    
    public void ReportOption()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSwordsReport);
        OSManager.Instance.OnFinishWord += OnOSReportEnd;
    }
    
    private void OnOSReportEnd()
    {
        OSManager.Instance.OnFinishWord -= OnOSReportEnd;
        OSManager.Instance.gameObject.SetActive(false);
        humanPanel.SetActive(true); // 走舆论通报的线
    }

    public void HumanOption(int humanIndex)
    {
        // The parameter has the same name as the field, so the field is set through this.
        this.humanIndex = humanIndex;
        reportButtonPanel.SetActive(true);
    }

    /// <summary>
    /// Private; reached only through EndOption.
    /// </summary>
    private void Dad1Option()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSWordsEnd1);
        OSManager.Instance.OnFinishWord += OnOSDad1End;
    }

    private void OnOSDad1End()
    {
        OSManager.Instance.OnFinishWord -= OnOSDad1End;
        OSManager.Instance.gameObject.SetActive(false);
        GamePhaseManager.Instance.GameEnd(1);
        
    }
    private void Dad2Option()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSWordsEnd2);
        OSManager.Instance.OnFinishWord += OnOSDad2End;
    }

    private void OnOSDad2End()
    {
        OSManager.Instance.OnFinishWord -= OnOSDad2End;
        OSManager.Instance.gameObject.SetActive(false);
        GamePhaseManager.Instance.GameEnd(5);
    }

    private void Mon1Option()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSWordsEnd3);
        OSManager.Instance.OnFinishWord += OnOSMon1End;
    }

    private void OnOSMon1End()
    {
        OSManager.Instance.OnFinishWord -= OnOSMon1End;
        OSManager.Instance.gameObject.SetActive(false);
        GamePhaseManager.Instance.GameEnd(3);
    }
    
    private void Mon2Option()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSWordsEnd4);
        OSManager.Instance.OnFinishWord += OnOSMon2End;
    }

    private void OnOSMon2End()
    {
        OSManager.Instance.OnFinishWord -= OnOSMon2End;
        OSManager.Instance.gameObject.SetActive(false);
        GamePhaseManager.Instance.GameEnd(2);
    }
    private void BroOption()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSWordsEnd5);
        OSManager.Instance.OnFinishWord += OnOSBroEnd;
    }
    
    private void OnOSBroEnd()
    {
        OSManager.Instance.OnFinishWord -= OnOSBroEnd;
        OSManager.Instance.gameObject.SetActive(false);
        GamePhaseManager.Instance.GameEnd(3);
    }
    
    private void SisterOption()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSWordsEnd6);
        OSManager.Instance.OnFinishWord += SisterEnd;
    }
    
    private void SisterEnd()
    {
        OSManager.Instance.OnFinishWord -= SisterEnd;
        OSManager.Instance.gameObject.SetActive(false);
        GamePhaseManager.Instance.GameEnd(3);
    }

    /// <summary>
    /// Example: with person 0, button 0 or 1 ends with GameEnd(1) and button 2 ends with
    /// GameEnd(5). With person 1, button 0 or 1 gives 3 and button 2 gives 2. Persons 2 and 3
    /// ignore the button and give 3, and any other person does nothing.
    /// </summary>
    public void EndOption(int buttonIndex)
    {
        switch (humanIndex)
        {
            case 0:
                // Button indexes outside 0 to 2 match no case, so no ending starts.
                switch (buttonIndex)
                {
                    case 0:
                        Dad1Option();
                        break;
                    case 1:
                        Dad1Option();
                        break;
                    case 2:
                        Dad2Option();
                        break;
                }
                break;
            case 1:
                switch (buttonIndex)
                {
                    case 0:
                        Mon1Option();
                        break;
                    case 1:
                        Mon1Option();
                        break;
                    case 2:
                        Mon2Option();
                        break;
                }

                break;
            case 2: BroOption();
                break;
            case 3: SisterOption();
                break;
            default: break;
        }
    }

    /// <summary>
    /// Like the dad's arrival phase, this reads the first map and not CurrentMap.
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

/*
 * Runs the day 4 opening phase, where the player reads items in close-up, hears talks, opens a
 * safe and picks the bill and trash bag. Each first-time event adds one to a shared counter, and
 * when the counter equals the required count CheckIsAccess calls NextPhase. Every close-up method
 * hooks a handler on CloseUpManager that unhooks itself, hides the close-up and re-enables that
 * item's button. OnEnable wires the counting handlers to the talks, the password lock and the two
 * special talks. Indexes into specialTalk, specialButton and CloseUpGameObjects must match the
 * order set in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Day4Begin : PhaseList
{
    /// <summary>
    /// Number of counted events needed to leave the room: talks, safe, bill, trash, paper and
    /// wallet each add at most one.
    /// </summary>
    private int _finishWordCount = 6; 
    public List<string> OSwords;
    public GameObject buttonGameobject;
    public List<GameObject> specialTalk;
    public List<GameObject> specialButton;
    
    public GameObject safeButtonObject; // 箱子按钮
    public GameObject safePanel; // 箱子锁的面板
    
    // 留待放大的对象
    public List<CloseUpObject> CloseUpGameObjects;
    
    /// <summary>
    /// Shared by OnEndNormalTalk, OnFinishPaper and OnFinishWallet, and read only by CheckIsAccess.
    /// </summary>
    private int _currentWordCount = 0; // 读完文件的次数
    
    // 把所有items对象拖到这里
    public GameObject passportObject;
    public List<string> passportWords;
    
    public GameObject familyPortraitObject;
    public List<string> familyPortraitWords;
    
    public GameObject healthGameObject;
    public List<string> healthWords;
    
    public GameObject togetherGameObject;
    public List<string> togetherPhotoWords;

    public GameObject paperCloseUpGameObject;
    public List<string> paperCloseUpWords;

    public GameObject walletGameObject;
    public List<string> walletWords;

    /// <summary>
    /// Guard so that rereading the wallet does not count twice; the next field does the same for
    /// the paper.
    /// </summary>
    private bool _isWalletBeRead;
    private bool _isPaperBeRead;
    
    private bool _isBillBeChoose; //账单是否被选中过
    private bool _isTrashBeChoose; //垃圾袋是否被选中过
    private bool _isSafeBeChoose; //箱子是否被选中过
    /// <summary>
    /// Entries in humanTalks without a Day1HumanTalk are skipped. specialTalk and specialButton
    /// need at least two entries, and safePanel must be assigned.
    /// </summary>
    private void OnEnable()
    {
        // 如果不为空，则移除之前的事件
        if (TransitionManager.Instance)
        {
            // Detaches StartGame from the transition text's finish, so finishing a transition
            // while this phase runs does not start the game again.
            TransitionManager.Instance.OnFinishWord -= GamePhaseManager.Instance.StartGame;
        }
        
        foreach (var talkObject in humanTalks)
        {
            if (talkObject.TryGetComponent<Day1HumanTalk>(out var talk))
            {
                // Day1HumanTalk raises OnFinishWord only on a talk's first completion, so each
                // talk adds one to the count.
                talk.OnFinishWord += OnEndNormalTalk;
            }
        }
        
        if (safePanel.TryGetComponent<PasswordLock>(out var passwordLock))
        {
            passwordLock.OnSafeEnd += OnSafeEnd;
        }
        
        // Finishing the bill talk only reveals specialButton[0]. The count changes later, in
        // OnBillChooseEnd.
        if (specialTalk[0].TryGetComponent<Day1HumanTalk>(out var billTalk))
        {
            billTalk.OnFinishWord += OnBillTalkEnd;
        }
        
        if (specialTalk[1].TryGetComponent<Day1HumanTalk>(out var trashTalk))
        {
            trashTalk.OnFinishWord += OnTrashTalkEnd;
        }
    }

    private void OnBillTalkEnd()
    {
        // 第一次查看账单时，人物讲述结束，才可以选中
        specialButton[0].SetActive(true);
    }
    
    
    private void OnTrashTalkEnd()
    {
        // 第一次查看垃圾袋时，人物讲述结束，才开启垃圾袋的讲述
        specialButton[1].SetActive(true);
    }

    /// <summary>
    /// The safe, the bill and the trash bag each count once, the first time.
    /// </summary>
    public void OnSafeEnd()
    {
        // 保险箱是否被打开，是就进入下一个阶段，要在讲述结束以后执行
        if (!_isSafeBeChoose)
        {
            // The flag is set before counting, so repeated safe-end events add at most one.
            _isSafeBeChoose = true;
            OnEndNormalTalk();
        }
    }

    /// <summary>
    /// Counts the bill selection once, the same way OnSafeEnd does. OnTrashChooseEnd below does the
    /// same for the trash bag.
    /// </summary>
    public void OnBillChooseEnd()
    {
        if (!_isBillBeChoose)
        {
            _isBillBeChoose = true;
            OnEndNormalTalk();
        }
    }

    public void OnTrashChooseEnd()
    {
        if (!_isTrashBeChoose)
        {
            _isTrashBeChoose = true;
            OnEndNormalTalk();
        }
    }
    
    /// <summary>
    /// Common counting step for talks, safe, bill and trash. With the count at 5, one more call
    /// makes it 6 and triggers NextPhase.
    /// </summary>
    private void OnEndNormalTalk()
    {
        _currentWordCount++;
        Debug.Log(_currentWordCount);
        CheckIsAccess();
    }
    
    
    
    // 打开客厅黑色背景电视
    public void LivingRoomButtonOnClick()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSwords); // 设置文本
        // OnFinishOS removes itself first, so later OS texts do not show the button again.
        OSManager.Instance.OnFinishWord += OnFinishOS;
    }
    
    // 客厅黑色背景电视打开按钮
    private void OnFinishOS()
    {
        OSManager.Instance.OnFinishWord -= OnFinishOS;
        OSManager.Instance.gameObject.SetActive(false);
        buttonGameobject.SetActive(true);
    }
    
    /// <summary>
    /// The active argument is ignored. Only the first map is turned on, and CurrentMap is set to
    /// the bgName enum value, which must be a valid mapGameObjects index for ChangeMap.
    /// </summary>
    public override void SetThisPhaseActive(bool active)
    {
        // 因为person才是具体的人物，在初始场景稍后再加载，所以先加载初始的场景
        mapGameObjects[0].SetActive(true);
        SetCurrentBeginBG(bgName); 
        CurrentMap = (int)bgName;
    }
    
    // 证件
    public void PassportCloseUp()
    {
        GamePhaseManager.Instance.SetCloseUpObjectActive(true);
        CloseUpManager.Instance.EnableCloseUp(CloseUpGameObjects[0], passportWords);
        // Each close-up follows the same pattern: open the view with one CloseUpGameObjects entry
        // and its words, then hook a finish handler.
        CloseUpManager.Instance.OnFinishWord += OnFinishPassport;
    }

    private void OnFinishPassport()
    {
        // Unhooking before hiding keeps this handler from running when a different item's close-up
        // finishes.
        CloseUpManager.Instance.OnFinishWord -= OnFinishPassport;
        CloseUpManager.Instance.gameObject.SetActive(false);
        if (passportObject.TryGetComponent<Button>(out var button))
        {
            button.interactable = true;
        }
    }
    
    
    // 照片
    public void FamilyPortraitCloseUp()
    {
        GamePhaseManager.Instance.SetCloseUpObjectActive(true);
        CloseUpManager.Instance.EnableCloseUp(CloseUpGameObjects[1], familyPortraitWords);
        CloseUpManager.Instance.OnFinishWord += OnFinishFamily;
    }
    
    private void OnFinishFamily()
    {
        CloseUpManager.Instance.OnFinishWord -= OnFinishFamily;
        CloseUpManager.Instance.gameObject.SetActive(false);
        
        if (familyPortraitObject.TryGetComponent<Button>(out var button))
        {
            button.interactable = true;
        }
    }
    
    // 换置物架
    public override void ChangeMap(int newMap)
    {
        
        // CurrentMap must already hold a valid index. Unlike the base version, the new map is
        // turned on before its CurrentPhaseMap is read, and the background changes only if that
        // component exists.
        mapGameObjects[CurrentMap].SetActive(false);
        mapGameObjects[newMap].SetActive(true);
        if(mapGameObjects[newMap].TryGetComponent<CurrentPhaseMap>(out var map))
        {
            SetCurrentBeginBG(map.bgName);
        }
        CurrentMap = newMap;
    }

    // 体检报告
    public void healthCloseUp()
    {
        GamePhaseManager.Instance.SetCloseUpObjectActive(true);
        CloseUpManager.Instance.EnableCloseUp(CloseUpGameObjects[2], healthWords);
        CloseUpManager.Instance.OnFinishWord += OnFinishHealth;
    }

    private void OnFinishHealth()
    {
        CloseUpManager.Instance.OnFinishWord -= OnFinishHealth;
        CloseUpManager.Instance.gameObject.SetActive(false);
        if (healthGameObject.TryGetComponent<Button>(out var button))
        {
            button.interactable = true;
        }
    }
    
    // 全家福
    public void togetherPhotoCloseUp()
    {
        GamePhaseManager.Instance.SetCloseUpObjectActive(true);
        CloseUpManager.Instance.EnableCloseUp(CloseUpGameObjects[3], togetherPhotoWords);
        CloseUpManager.Instance.OnFinishWord += OnFinishTogetherPhoto;
    }

    private void OnFinishTogetherPhoto()
    {
        CloseUpManager.Instance.OnFinishWord -= OnFinishTogetherPhoto;
        CloseUpManager.Instance.gameObject.SetActive(false);
        if (togetherGameObject.TryGetComponent<Button>(out var button))
        {
            button.interactable = true;
        }
    }
    
    // 账单
    public void paperCloseUp()
    {
        GamePhaseManager.Instance.SetCloseUpObjectActive(true);
        CloseUpManager.Instance.EnableCloseUp(CloseUpGameObjects[4], paperCloseUpWords);
        CloseUpManager.Instance.OnFinishWord += OnFinishPaper;
    }

    private void OnFinishPaper()
    {
        CloseUpManager.Instance.OnFinishWord -= OnFinishPaper;
        CloseUpManager.Instance.gameObject.SetActive(false);
        if (paperCloseUpGameObject.TryGetComponent<Button>(out var button))
        {
            button.interactable = true;
        }

        // Only the first reading of the paper counts toward leaving the room. Later readings just
        // restore the button.
        if (!_isPaperBeRead)
        {
            _currentWordCount++;
            _isPaperBeRead = true;
            // 如果已经读过，就不用更新次数了
            Debug.Log(_currentWordCount);
            CheckIsAccess();
        }
    }

    // 钱包
    public void WalletCloseUp()
    {
        GamePhaseManager.Instance.SetCloseUpObjectActive(true);
        CloseUpManager.Instance.EnableCloseUp(CloseUpGameObjects[5], walletWords);
        CloseUpManager.Instance.OnFinishWord += OnFinishWallet;
    }

    private void OnFinishWallet()
    {
        CloseUpManager.Instance.OnFinishWord -= OnFinishWallet;
        CloseUpManager.Instance.gameObject.SetActive(false);
        if (walletGameObject.TryGetComponent<Button>(out var button))
        {
            button.interactable = true;
        }

        // Same once-only counting as the paper, using its own flag.
        if (!_isWalletBeRead)
        {
            _currentWordCount++;
            _isWalletBeRead = true;
            Debug.Log(_currentWordCount);
            CheckIsAccess();
        }
    }
    // 检查是否可以退出自己的房间
    private void CheckIsAccess()
    {
        // Equality means NextPhase runs only at the moment the count reaches 6. Any increment
        // after that does not call it again.
        if (_currentWordCount == _finishWordCount)
        {
            NextPhase();
        }
    }
}

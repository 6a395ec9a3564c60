/*
 * Shows a list of lines one at a time in a TMP text. Enabling resets to the first line, NextWord
 * steps forward, and after the last line FinishWord runs and the object turns itself off. The base
 * FinishWord sets a flag named after this object; subclasses replace that step.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Talk : MonoBehaviour
{
    // 不能在start里添加word，因为如果操作会作用域talk脚本，若再次点击会有错误
    public List<string> words = new List<string>();
    private int _currentWordIndex;
    public TMP_Text text;
    
    // 点击下一句话, 读完最后一句话，关闭对象
    public void NextWord()
    {
        // With three lines, indexes 0 and 1 step to 1 and 2, and a click at 2 finishes.
        if (_currentWordIndex < words.Count - 1)
        {
            text.text = words[++_currentWordIndex];
        }
        else if (_currentWordIndex == words.Count - 1)
        {
            FinishWord();
            gameObject.SetActive(false);
        }
    }

    // 在人物说话结束时，将其标记，因为玩家游玩过程中，会与人物交流多次
    protected virtual void FinishWord()
    {
        GameFlagManager.Instance.SetFlag(gameObject.name, true);
    }

    // 需要添加事件，如果用inputfield，开启对象时就要读人物对话，即添加到开启,对话内容直接就在人物对话之前
    private void OnEnable()
    {
        // words must hold at least one line. The index is reset on every enable, so a reopened
        // talk starts over.
        text.text = words[0];
        _currentWordIndex = 0;
    }
}

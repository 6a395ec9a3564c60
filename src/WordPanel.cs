using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// A panel that steps through lines of text, one per click on its button (NextWord). After the
/// last line it raises OnFinishWord and stays shown: the handlers hide it, or set new words.
/// TransitionManager, OSManager and CloseUpManager share it.
/// </summary>
public class WordPanel : MonoBehaviour
{
    public TMP_Text text;
    public Action OnFinishWord;

    private List<string> _words = new List<string>();
    private int _currentWordIndex;

    public void SetWord(List<string> words)
    {
        _words = words;
        _currentWordIndex = 0;
        text.text = words[0];
    }

    public void NextWord()
    {
        if (_currentWordIndex < _words.Count - 1)
        {
            text.text = _words[++_currentWordIndex];
        }
        else
        {
            FinishWord();
        }
    }

    protected virtual void FinishWord()
    {
        OnFinishWord?.Invoke();
    }
}

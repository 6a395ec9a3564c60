using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The close-up panel: shows one item enlarged with its lines; after the last it hides the item
/// and raises OnFinishWord, and the phases hide the panel.
/// </summary>
public class CloseUpManager : WordPanel
{
    public static CloseUpManager Instance;

    private CloseUpObject _currentCloseUp;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void EnableCloseUp(CloseUpObject closeUpObject, List<string> words)
    {
        if (_currentCloseUp != null)
        {
            _currentCloseUp.gameObject.SetActive(false);
        }
        _currentCloseUp = closeUpObject;
        closeUpObject.gameObject.SetActive(true);
        SetWord(words);
    }

    protected override void FinishWord()
    {
        _currentCloseUp.gameObject.SetActive(false);
        base.FinishWord();
    }
}

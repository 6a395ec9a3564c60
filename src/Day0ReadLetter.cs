/*
 * Letter-reading phase: finishing the letter shows the transition with words, and when its text
 * ends the handler hides it and advances the phase.
 */
using System.Collections.Generic;
using UnityEngine;

public class Day0ReadLetter : PhaseList
{
    public List<string> words;

    void Start()
    {
        TransitionManager.Instance.OnFinishWord += OnTransitionFinished;
    }

    public override void PhaseRunTransition()
    {
        TransitionManager.Instance.gameObject.SetActive(true);

        // An empty list shows the transition with no text set.
        if (words.Count > 0)
        {
            TransitionManager.Instance.SetWord(words);
        }
    }

    public void FinishReadLetter()
    {
        PhaseRunTransition();
    }

    void OnTransitionFinished()
    {
        // 只接收一次（非常重要）
        TransitionManager.Instance.OnFinishWord -= OnTransitionFinished;

        TransitionManager.Instance.gameObject.SetActive(false);
        NextPhase();
    }
}

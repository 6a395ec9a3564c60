/*
 * Opening phase of day zero; enabling it removes StartGame, which the menu subscribed, from the
 * transition finish event.
 */
using UnityEngine;

public class Day0Begin : PhaseList
{
    void OnEnable()
    {
        if (TransitionManager.Instance)
        {
            TransitionManager.Instance.OnFinishWord -= GamePhaseManager.Instance.StartGame;
        }
    }

    public override void NextPhase()
    {
        Debug.Log("Next Phase");
        GamePhaseManager.Instance.NextPhase();
    }
}

/*
 * Main menu handlers that choose the GamePhase to start from and run the transition into the game.
 * Each day button sets startGamePhase, and all but Day1 also activate the camera object; DayEnd
 * also flags bill, Contract and Draft as held. FadeIn then fades the transition in and subscribes
 * StartGame to its finish event. After one second it fades out and hides the menu's parent object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MianMenuEvent : MonoBehaviour
{
    public GameObject transtion;

    private void Start()
    {
        Screen.SetResolution(1920, 1080, false);
    }

    public void Day1()
    {
        GamePhaseManager.Instance.startGamePhase = GamePhase.Day0_Begin;
        
        FadeIn();
    }
    
    public void Day2()
    {
        GamePhaseManager.Instance.startGamePhase = GamePhase.Day2_Begin;
        GamePhaseManager.Instance.SetCameraObjectActive(true);
        
        FadeIn();
    }

    public void Day3()
    {
        GamePhaseManager.Instance.startGamePhase = GamePhase.Day3_Begin;
        GamePhaseManager.Instance.SetCameraObjectActive(true);
        
        FadeIn();

    }

    public void Day4()
    {
        GamePhaseManager.Instance.startGamePhase = GamePhase.Day4_Begin;
        GamePhaseManager.Instance.SetCameraObjectActive(true);
        
        FadeIn();

    }
    
    public void DayEnd()
    {
        GamePhaseManager.Instance.startGamePhase = GamePhase.Day4_End;
        GamePhaseManager.Instance.SetCameraObjectActive(true);

        // These flags let CheckEnd enable all three of its buttons when play starts directly at
        // the end.
        GameFlagManager.Instance.SetItem("bill", true);
        GameFlagManager.Instance.SetItem("Contract", true);
        GameFlagManager.Instance.SetItem("Draft", true);
        FadeIn();
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    void FadeIn()
    {
        transtion.SetActive(true);
        TransitionManager.Instance.TransitionFadeIn();
        // Day0Begin removes this subscription when enabled, so later transitions do not call
        // StartGame again.
        TransitionManager.Instance.OnFinishWord += GamePhaseManager.Instance.StartGame;
        FadeOut();
    }

    void FadeOut()
    {
        StartCoroutine(FadeOutRoutine());
    }

    IEnumerator FadeOutRoutine()
    {
        yield return new WaitForSeconds(1);
        TransitionManager.Instance.TransitionFadeOut();

        // disable parent object
        transform.parent.gameObject.SetActive(false);
    }
}

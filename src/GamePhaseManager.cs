using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the game's phases through MapManager, and shows the shared panels and the end screens.
/// </summary>
public class GamePhaseManager : MonoBehaviour
{
    public static GamePhaseManager Instance;

    public GamePhase startGamePhase; // set by the main menu: the phase StartGame begins at

    // The panels start hidden; each manager's Instance is only set once it is first shown.
    public GameObject cameraObject;
    public GameObject osObject;
    public GameObject transitionObject;
    public GameObject closeUpObject;

    public GameObject gameOverObject;
    public List<GameObject> endingObjects = new List<GameObject>(); // endings 1 to 5

    private GamePhase _currentGamePhase;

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

    public void StartGame()
    {
        _currentGamePhase = startGamePhase;
        MapManager.instance.SetPhaseActive(_currentGamePhase, true);
    }

    /// <summary>
    /// The current phase is hidden before the next is shown, so that the new phase's background
    /// wins.
    /// </summary>
    public void NextPhase()
    {
        MapManager.instance.SetPhaseActive(_currentGamePhase, false);
        _currentGamePhase++;
        MapManager.instance.SetPhaseActive(_currentGamePhase, true);
    }

    public void EnableCurrentPhaseCamera(bool active)
    {
        MapManager.instance.EnablePhaseCamera(_currentGamePhase, active);
    }

    public void SetCameraObjectActive(bool active)
    {
        cameraObject.SetActive(active);
    }

    public void SetOSActive(bool active)
    {
        osObject.SetActive(active);
    }

    public void SetTransitionObjectActive(bool active)
    {
        transitionObject.SetActive(active);
    }

    public void SetCloseUpObjectActive(bool active)
    {
        closeUpObject.SetActive(active);
    }

    public void GameOver()
    {
        ShowEndScreen(gameOverObject);
    }

    /// <summary>
    /// ending runs from 1 to 5.
    /// </summary>
    public void GameEnd(int ending)
    {
        ShowEndScreen(endingObjects[ending - 1]);
    }

    private void ShowEndScreen(GameObject screen)
    {
        MapManager.instance.SetPhaseActive(_currentGamePhase, false);
        screen.SetActive(true);
    }
}

/*
 * Runs the first-day living-room scene as two OS readings joined by a camera event. The first OS
 * text plays on enable and hides its panel when it ends. When CameraManager reports that the
 * camera has finished, the second text plays, and its end shows the transition panel and advances.
 * NextPhase removes the camera and second-text hooks.
 */
using System.Collections.Generic;
using UnityEngine;

public class Day1LivingRoom : PhaseList
{
    public List<string> OSwords;
    public List<string> OSwords2;
    
    private void OnEnable()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSwords);
        
        OSManager.Instance.OnFinishWord += OnFinishOS1;
        // The camera hook stays in place until NextPhase removes it.
        CameraManager.Instance.OnFinishCamera += OnFinishCameraLook;
        SetCurrentBeginBG(bgName);
    }

    private void OnFinishOS1()
    {
        OSManager.Instance.OnFinishWord -= OnFinishOS1;
        OSManager.Instance.gameObject.SetActive(false);
    }
    
    private void OnFinishCameraLook()
    {
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(OSwords2);
        
        OSManager.Instance.OnFinishWord += OnFinishOS2;
    }
    
    private void OnFinishOS2()
    {
        // The transition panel is switched on before NextPhase closes the OS panel and calls the
        // base.
        GamePhaseManager.Instance.SetTransitionObjectActive(true);
        NextPhase();
    }



    public override void SetThisPhaseActive(bool active)
    {
        mapGameObjects[0].SetActive(active);
    }

    public override void NextPhase()
    {
        CameraManager.Instance.OnFinishCamera -= OnFinishCameraLook;
        OSManager.Instance.OnFinishWord -= OnFinishOS2;
        OSManager.Instance.gameObject.SetActive(false);
        base.NextPhase();
    }

    public override void SetCameraLook(bool isLook)
    {
        // Checks that map 0 exists and carries a CurrentPhaseMap before it toggles that map's
        // first camera view.
        if (mapGameObjects[0] != null &&
            mapGameObjects[0].TryGetComponent(out CurrentPhaseMap phaseMap))
        {
            phaseMap.cameraLook[0].SetActive(isLook);
        }
    }
    
}

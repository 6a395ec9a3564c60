/*
 * Keeps one shared instance that toggles a camera view: each EnableCamera call flips one flag and
 * passes it both to the current phase's camera and to camera1.
 */
using System;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public static CameraManager Instance;
    public GameObject camera1;

    private bool currentActive;

    public Action OnFinishCamera;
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

    private void Start()
    {
        camera1.SetActive(false);
    }

    public void EnableCamera()
    {
        // Acts as a toggle, and OnFinishCamera fires only on the call that turns the view off.
        currentActive = !currentActive;
        GamePhaseManager.Instance.EnableCurrentPhaseCamera(currentActive);
        camera1.SetActive(currentActive);
        
        if (!currentActive)
        {
            OnFinishCamera?.Invoke();
        }
    }

    
    
    

}

/*
 * Single shared registry of phase objects indexed by GamePhase value, all hidden at start.
 * SetPhaseActive and EnablePhaseCamera forward to the PhaseList component on the chosen entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapManager : MonoBehaviour
{
    public static MapManager instance;

    public List<GameObject> phases = new List<GameObject>(); 
    
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        foreach (var phase in phases)
        {
            phase.SetActive(false);
        }
    }

    public void SetPhaseActive( GamePhase phaseName, bool active)
    {
        // The enum's integer value is the list index, so phases must follow GamePhase order; for
        // example, a value of 2 selects the third entry.
        int phaseIndex = (int)phaseName;
        if (phases[phaseIndex] != null)
        {
            // Entries without a PhaseList component are skipped with no message.
            if (phases[phaseIndex].TryGetComponent(out PhaseList phaseList))
            {
                phaseList.gameObject.SetActive(active);
                phaseList.SetThisPhaseActive(active);
            }
        }
    }

    public void EnablePhaseCamera( GamePhase phaseName, bool active)
    {
        int phaseIndex = (int)phaseName;
        if (phases[phaseIndex] != null)
        {
            if (phases[phaseIndex].TryGetComponent(out PhaseList phaseList))
            {
                phaseList.SetCameraLook(active);
            }
        }
    }

}

/*
 * Base class for a game phase. It holds the background name, talk objects and map objects, and
 * tracks the active map index. SetThisPhaseActive switches every map and resets the index to the
 * bgName value. ChangeMap swaps the shown map and background, and NextPhase passes control to
 * GamePhaseManager. Day 4 subclasses override these to change what is shown and when.
 */
using System.Collections.Generic;
using UnityEngine;

public class PhaseList : MonoBehaviour
{
    public BGName bgName;
    public List<GameObject> humanTalks;
    public GameObject cameraLook; // 拖拽范围显示，在点击之后存在，其余时候不存在
    public GameObject closeUpLook; // 拖拽放大范围显示，在点击之后存在，其余时候不存在
    public List<GameObject> mapGameObjects = new List<GameObject>();
    /// <summary>
    /// Stays -1 until SetThisPhaseActive runs. It indexes mapGameObjects, so bgName's numeric value
    /// must be a valid index for ChangeMap and SetCameraLook.
    /// </summary>
    protected int CurrentMap = -1;

    // 是否将物体设置为active
    public virtual void SetThisPhaseActive(bool active)
    {
        if (mapGameObjects.Count > 0)
        {
            foreach (var obj in mapGameObjects)
            {
                obj.SetActive(active);
            }
        }
        // The enum value doubles as the map index, so map order in the list must follow the BGName
        // order.
        CurrentMap = (int)bgName;
        SetCurrentBeginBG(bgName);
    }

    protected virtual void SetCurrentBeginBG(BGName theBGName)
    {
        BGManager.Instance.ChangeBgSprite(theBGName);
    }

    public virtual void PhaseRunTransition()
    {
        Debug.Log("PhaseRunTransition");
    }

    public virtual void NextPhase()
    {
        // 进入新的阶段
        GamePhaseManager.Instance.NextPhase();
        
    }
    
    public virtual void ChangeMap(int newMap)
    {
        
        // The background is set before the new map is turned on; the Day 4 opening phase does it
        // in the reverse order.
        mapGameObjects[CurrentMap].SetActive(false);
        if (mapGameObjects[newMap].TryGetComponent<CurrentPhaseMap>(out var map))
        {
            SetCurrentBeginBG(map.bgName);
        }
        mapGameObjects[newMap].SetActive(true);
        CurrentMap = newMap;
    }

    // 当接收到交谈的人发来的“交谈结束”，会执行该方法
    public virtual void ReceiverFinishTalk()
    {
        Debug.Log("ReceiverFinishTalk");
    }

    // 将摄像机的拖动方位显示设为打开或关闭
    public virtual void SetCameraLook(bool isLook)
    {
        // CurrentMap must be in range here; a value of -1 or past the end would fail the index.
        if (mapGameObjects[CurrentMap] != null)
        {
            if (mapGameObjects[CurrentMap].TryGetComponent<CurrentPhaseMap>(out var map))
            {
                // 将范围显示都打开
                map.cameraLook[0].SetActive(isLook);
            }
        }
    }
}

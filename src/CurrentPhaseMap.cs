/*
 * Sets up the objects of one area when it starts, showing those in activeObjects and hiding those
 * in inactiveObjects. It also lets other code show or hide any entry of cameraLook by index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  每个block代表一个大的区域，当前脚本负责管理当前区域的物品细节，比如在允许第一天manager的时候，那么当前的物品就可以初始化为false，这样玩家是无法点击到的，或者不显示或之类的，依次类推，第二天就可以将manager设置为true..
/// </summary>
public class CurrentPhaseMap : MonoBehaviour
{
    public BGName bgName;
    public List<GameObject> activeObjects = new List<GameObject>();
    public List<GameObject> inactiveObjects = new List<GameObject>();
    public List<GameObject> cameraLook;

    void Start()
    {
        if (activeObjects.Count > 0)
        {
            foreach (var item in activeObjects)
            {
                item.SetActive(true);
            }
        }
        if (inactiveObjects.Count > 0)
        {
            foreach (var item in inactiveObjects)
            {
                item.SetActive(false);
            }
        }
    }

    public void SetCameraLook(int index, bool isLook)
    {
        // An index outside cameraLook throws, because the list indexer checks its range.
        cameraLook[index].SetActive(isLook);
    }
}

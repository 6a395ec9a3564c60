/*
 * Rebuilds a vertical list of buttons from buttonTexts each time the object is enabled, destroying
 * the previous build first. Each button is cloned from buttonPrefab under this transform and takes
 * its interactable state from the matching buttonInteract entry. Its label goes into a Text found
 * under the prefab's first child.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(VerticalLayoutGroup))]
public class DynamicButtonList : MonoBehaviour
{
    [Header("数据源")]
    public List<string> buttonTexts = new List<string>();
    public List<bool> buttonInteract = new List<bool>();

    [Header("按钮预制体（必须包含 Button 和 Text 组件）")]
    public Button buttonPrefab;

    // 记录当前生成的按钮，方便清理
    private List<Button> _createdButtons = new List<Button>();
    private VerticalLayoutGroup _layoutGroup;

    void Awake()
    {
        _layoutGroup = GetComponent<VerticalLayoutGroup>();

        if (buttonPrefab == null)
        {
            Debug.LogError("[DynamicButtonList] 未指定 Button 预制体！");
            return;
        }
    }

    void OnEnable()
    {
        // 每次启用时刷新列表
        RefreshButtons();
    }

    /// <summary>
    /// 清空并重新生成所有按钮
    /// </summary>
    public void RefreshButtons()
    {
        ClearAllButtons();
        for (int i = 0; i < buttonTexts.Count; i++)
        {
            // buttonInteract needs at least as many entries as buttonTexts, or indexing it throws;
            // for example, three texts and two flags fail on the third.
            CreateButton(buttonTexts[i], buttonInteract[i]);
        }

    }

    /// <summary>
    /// 创建单个按钮
    /// </summary>
    private void CreateButton(string text, bool interact)
    {
        Button newButton = Instantiate(buttonPrefab, transform);
        _createdButtons.Add(newButton); // 记录以便清理

        newButton.interactable = interact;

        // 设置按钮上的文字
        Text textComp = newButton.transform.GetChild(0)
                                .GetComponentInChildren<Text>();
        if (textComp != null)
        {
            textComp.text = text;
        }
        else
        {
            Debug.LogWarning($"[DynamicButtonList] 按钮预制体中未找到 Text 组件，无法设置文字: {text}");
        }
    }

    /// <summary>
    /// 销毁当前列表中所有由本组件创建的按钮
    /// </summary>
    private void ClearAllButtons()
    {
        foreach (var btn in _createdButtons)
        {
            if (btn != null)
            {
                // The null check skips buttons already destroyed elsewhere, since Unity's
                // overloaded null test is true for those.
                Destroy(btn.gameObject);
            }
        }
        _createdButtons.Clear();
    }
    
    
}

/*
 * Four-digit keypad lock: the number and backspace buttons edit a pending input, shown as
 * asterisks or plain text, and submit compares it with correctPassword. A match disables the
 * combinationLock button, raises OnSafeEnd, clears the input and hides this object. A mismatch
 * shakes the panel and clears the input.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;

public class PasswordLock : MonoBehaviour
{
    public string correctPassword = "1234";  // 正确密码
    public TMP_Text displayText;        // 显示星号的文本
    public GameObject combinationLock;

    private string _currentInput = "";                      // 当前输入内容
    public Action OnSafeEnd;
    public bool showPlainText = false;  // 是否显示明文（调试用）

    void Start()
    {

        ClearInput();
    }


    /// <summary>
    /// 密码按钮事件：添加数字到输入
    /// </summary>
    /// <param name="number">按钮对应的数字（"0"-"9"）</param>
    public void OnNumberButtonPressed(string number)
    {
        // The length is checked before appending, so an argument longer than one character can go
        // past four; for example, '123' plus '45' gives five, which submit then rejects.
        if (_currentInput.Length >= 4) return; // 最大长度限制

        _currentInput += number;
        UpdateDisplay();
    }

    /// <summary>
    /// 退格按钮事件：删除最后一位
    /// </summary>
    public void OnBackspacePressed()
    {
        if (_currentInput.Length > 0)
        {
            _currentInput = _currentInput.Substring(0, _currentInput.Length - 1);
            UpdateDisplay();
        }
    }

    /// <summary>
    /// 确认按钮事件：提交密码
    /// </summary>
    public void OnSubmitPressed()
    {
        // Only a complete four-character input is compared, so a correctPassword of any other
        // length can never match.
        if (_currentInput.Length != 4) return; // 必须输完4位

        if (_currentInput == correctPassword)
        {
            if (combinationLock.TryGetComponent(out UnityEngine.UI.Button btn))
            {
                btn.interactable = false;
                
            }
            OnSafeEnd?.Invoke();
            ClearInput();
            gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(ShakeFeedback());
            ClearInput();
        }
    }

    /// <summary>
    /// 清空输入
    /// </summary>
    public void ClearInput()
    {
        _currentInput = "";
        UpdateDisplay();
    }

    /// <summary>
    /// 更新显示为星号
    /// </summary>
    private void UpdateDisplay()
    {
        if (showPlainText)
        {
            displayText.text = _currentInput; // 调试用：显示明文
        }
        else
        {
            displayText.text = new string('*', _currentInput.Length); // 显示星号
        }
    }

    /// <summary>
    /// 错误反馈动画（震动效果）
    /// </summary>
    private IEnumerator ShakeFeedback()
    {
        // Each of three cycles offsets the panel 5 units left, then right, for 0.05 s apiece,
        // about 0.3 s in all, and then restores the starting position.
        var originalPos = transform.localPosition;
        for (int i = 0; i < 3; i++)
        {
            transform.localPosition = originalPos + Vector3.left * 5f;
            yield return new WaitForSeconds(0.05f);
            transform.localPosition = originalPos + Vector3.right * 5f;
            yield return new WaitForSeconds(0.05f);
        }
        transform.localPosition = originalPos;
    }
}

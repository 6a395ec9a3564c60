/*
 * Human dialogue whose first completion fires OnFinishWord, while every completion re-enables the
 * parent Button and fires OnFinishTalk.
 */
using System;
using UnityEngine.UI;

public class Day1HumanTalk : Talk
{
    public Action OnFinishWord;

    public Action OnFinishTalk;

    // 当人物说话结束时，将该变量设为true
    private bool isTalked;

    protected override void FinishWord()
    {
        // 已经被执行过一次的方法，不再执行， 这是如果放在查看证件的读完消息之后，会导致两次执行
        if (!isTalked)
        {
            OnFinishWord?.Invoke();
            // Set after the invoke, so OnFinishWord listeners hear about this talk at most once
            // however often it is replayed.
            isTalked = true;
        }
        // 人物对话的显示，需要在对象执行onclick时触发
        if (transform.parent.TryGetComponent<Button>(out var button))
        {
            button.interactable = true;
        }
        // 当人物说话完毕，则执行OnFinishTalk事件
        OnFinishTalk?.Invoke();
    }
}

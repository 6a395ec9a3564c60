/*
 * When the guiding talk ends, tells the parent's Day0ReadLetter component that reading the letter
 * is finished, instead of setting the base Talk flag.
 */
using UnityEngine;

public class Day0ReadLetterFinish : Talk // 这个脚本挂载在文件读完之后进行指导说话的对象上
{
    protected override void FinishWord()
    {
        if (transform.parent.gameObject.TryGetComponent<Day0ReadLetter>(out var readLetter))
        {
            readLetter.FinishReadLetter();
        }
    }
}

/*
 * Holds the button and safe handlers for one room, which record taken items in GameFlagManager.
 * When the safe's PasswordLock reports the right code, the basement key is flagged and the OS text
 * of SafeWords runs. Once that text finishes, SafeEnd unsubscribes itself and hides the OS object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DadRoomButtonEvent : MonoBehaviour
{
    public GameObject safeGameobject;
    public GameObject billGameobject;

    public List<string> SafeWords;
    private void OnEnable()
    {
        if (safeGameobject.TryGetComponent(out PasswordLock passwordLock))
        {
            // Removed before it is added, so re-enabling this object keeps one handler.
            passwordLock.OnSafeEnd -= TakeOutBasementKey;
            passwordLock.OnSafeEnd += TakeOutBasementKey;
        }
    }

    void TakeOutBasementKey()
    {
        GameFlagManager.Instance.SetItem("BasementKey", true);

        // run safe words
        GamePhaseManager.Instance.SetOSActive(true);
        OSManager.Instance.SetWord(SafeWords);
        // SafeEnd removes this handler again, so each opening of the safe holds only one
        // subscription at a time.
        OSManager.Instance.OnFinishWord += SafeEnd;
    }

    void SafeEnd()
    {
        OSManager.Instance.OnFinishWord -= SafeEnd;
        OSManager.Instance.gameObject.SetActive(false);
    }
    
    public void TakeOutTrash()
    {
        GameFlagManager.Instance.SetItem("Trash", true);
        Debug.Log(GameFlagManager.Instance.GetItem("Trash"));
    }

    public void TakeOutBill()
    {
        GameFlagManager.Instance.SetItem("bill", true);
        billGameobject.SetActive(false);
    }
}

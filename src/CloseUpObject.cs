using UnityEngine;

/// <summary>
/// The enlarged view of one item, under the close-up panel; hidden until CloseUpManager shows it.
/// </summary>
public class CloseUpObject : MonoBehaviour
{
}

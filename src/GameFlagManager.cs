using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the items and the talk flags for the whole game, in one store by name.
/// </summary>
public class GameFlagManager : MonoBehaviour
{
    public static GameFlagManager Instance;

    private readonly Dictionary<string, bool> _flags = new Dictionary<string, bool>();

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

    public void SetItem(string itemName, bool value)
    {
        _flags[itemName] = value;
    }

    /// <summary>
    /// The value last set for that name, false for a name never set.
    /// </summary>
    public bool GetItem(string itemName)
    {
        return _flags.TryGetValue(itemName, out var value) && value;
    }

    public void SetFlag(string flagName, bool value)
    {
        _flags[flagName] = value;
    }
}

/*
 * Steps through inner-thought lines as a word panel, reached anywhere through one static instance.
 */
using UnityEngine;

/// <summary>
/// The inner-thoughts panel ("OS").
/// </summary>
public class OSManager : WordPanel
{
    public static OSManager Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // A later copy removes its own object, so Instance keeps the first.
            Destroy(gameObject);
        }
    }
}

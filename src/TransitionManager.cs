using System.Collections;
using UnityEngine;

/// <summary>
/// The full-screen transition panel: it fades in and out, and steps through its lines like the
/// other word panels.
/// </summary>
public class TransitionManager : WordPanel
{
    public static TransitionManager Instance;
    public CanvasGroup canvasGroup;
    public float fadeTime = 0.5f;

    private const int FadeSteps = 10;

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

    private void OnEnable()
    {
        // A fade-out leaves the alpha at 0: words shown afterwards must be seen in full.
        canvasGroup.alpha = 1;
    }

    public void TransitionFadeIn()
    {
        StartCoroutine(Fade(0, 1, null));
    }

    /// <summary>
    /// Fades out, hides the panel, then raises OnFinishWord: this is what starts the game from the
    /// menu.
    /// </summary>
    public void TransitionFadeOut()
    {
        StartCoroutine(Fade(1, 0, FinishFadeOut));
    }

    private void FinishFadeOut()
    {
        gameObject.SetActive(false);
        OnFinishWord?.Invoke();
    }

    private IEnumerator Fade(float from, float to, System.Action onFaded)
    {
        for (int step = 0; step <= FadeSteps; step++)
        {
            canvasGroup.alpha = from + (to - from) * step / FadeSteps;
            yield return new WaitForSeconds(fadeTime / FadeSteps);
        }
        onFaded?.Invoke();
    }
}

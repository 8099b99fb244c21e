using System.Collections;
using UnityEngine;

/// <summary>
/// Covers the screen (FadeIn) or uncovers it (FadeOut) over the given seconds, by stepping the
/// CanvasGroup's alpha each frame.
/// </summary>
public class Fader : MonoBehaviour
{
    public static Fader Instance;

    public CanvasGroup FadeGroup;

    void Awake()
    {
        Instance = this;
    }

    public void FadeIn(float seconds)
    {
        StartCoroutine(Fade(1f, seconds));
    }

    public void FadeOut(float seconds)
    {
        StartCoroutine(Fade(0f, seconds));
    }

    IEnumerator Fade(float target, float seconds)
    {
        float start = FadeGroup.alpha;
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            FadeGroup.alpha = start + (target - start) * t / seconds;
            yield return null;
        }
        FadeGroup.alpha = target;
    }
}

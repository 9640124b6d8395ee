/*
 * Fades an overlay Image to a target alpha over a duration, ignoring the time scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Overlay : LoadingOverlay
{
    public Image FadeOverlay;
    public override void SetFade(float alpha, float duration)
    {
        FadeOverlay.CrossFadeAlpha(alpha, duration, true);
    }
}

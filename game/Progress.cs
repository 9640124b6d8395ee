/*
 * Shows loading progress by writing the value straight into a Slider.
 */
using UnityEngine.UI;

public class Progress : LoadingProgress
{
    public Slider Slider;
    public override void SetProgress(float progress)
    {
        Slider.value = progress;
    }
}

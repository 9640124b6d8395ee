/*
 * Base for loading overlays that fade to a given alpha over time.
 */
using UnityEngine;

public abstract class LoadingOverlay : MonoBehaviour
{
    public abstract void SetFade(float alpha, float duration);
}

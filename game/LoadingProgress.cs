/*
 * Base for views that display a single loading progress value.
 */
using UnityEngine;

public abstract class LoadingProgress : MonoBehaviour
{  
    public abstract void SetProgress(float progress);
}

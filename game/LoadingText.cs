/*
 * Base for components that display a line of loading text.
 */
using UnityEngine;

public abstract class LoadingText : MonoBehaviour
{
    public abstract void SetText(string text);
}

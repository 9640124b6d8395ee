/*
 * Base for loading icons that can be shown or hidden by the loading flow.
 */
using UnityEngine;

public abstract class LoadingIcon : MonoBehaviour
{
    public abstract void SetActiveIcon(bool activeIcon);
}

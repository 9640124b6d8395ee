/*
 * Loading icon that switches its Image's game object on or off on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class Done : LoadingIcon
{
    public Image Icon;
    public override void SetActiveIcon(bool activeIcon)
    {
        Icon.gameObject.SetActive(activeIcon);
    }
}

/*
 * Loading icon that shows or hides its Image's game object on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class Beginning : LoadingIcon
{
    public Image Icon;
    public override void SetActiveIcon(bool activeIcon)
    {
        Icon.gameObject.SetActive(activeIcon);
    }
}

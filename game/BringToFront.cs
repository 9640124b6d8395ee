/*
 * Each time it is enabled, moves to the last sibling so it draws above its UI siblings.
 */
using UnityEngine;

public class BringToFront : MonoBehaviour
{

    public BringToFront()
    {
    }

    void OnEnable()
    {
        transform.SetAsLastSibling();
    }

}

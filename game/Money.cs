/*
 * Rewrites the money label every LateUpdate with a dollar sign and the config's amount, so changes
 * made earlier in the frame show at once.
 */
using Assets.Scripts.SniperCity;
using UnityEngine;
using UnityEngine.UI;

public class Money : MonoBehaviour
{
    public Text Count;

    private void LateUpdate()
    {
        Count.text = string.Format("${0}", Config.GetInstance().Money.Amount);
    }
}

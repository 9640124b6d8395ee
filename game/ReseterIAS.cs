/*
 * On enable, if IAS_Manager exists and reports its main banners ready, resets the banners chosen
 * by the Banner field.
 */
using Assets.Scripts.SniperCity;
using UnityEngine;

public class ReseterIAS : MonoBehaviour
{
    public Banner Banner;

    private void OnEnable()
    {
        if (IAS_Manager.Instance != null && IAS_Manager.Instance.Main_IASReady)
            ResetBanner(Banner);
    }


    private void ResetBanner(Banner banner)
    {
        switch (banner)
        {
            case Banner.Main:
            // Main and any unlisted value reset the main banners; only BackScreen resets the
            // back-screen ones.
            default:
                IAS_Manager.Instance.ResetMainBanners(-1);
                break;
            case Banner.BackScreen:
                IAS_Manager.Instance.ResetBackscreenBanners();
                break;
        }
    }
}

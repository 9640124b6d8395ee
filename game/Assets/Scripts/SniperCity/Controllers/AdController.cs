namespace Assets.Scripts.SniperCity.Controllers
{
    /// <summary>
    /// The AdController controller.
    /// </summary>
    public class AdController
    {
        /// <summary>
        /// Instance of AdController.
        /// </summary>
        private static readonly AdController _instance = new AdController();

        /// <summary>
        /// Private constructor of the singleton.
        /// </summary>
        private AdController()
        {
        }

        /// <summary>
        /// Get the static instance of AdController.cs.
        /// </summary>
        /// <returns>The AdController.cs instance</returns>
        public static AdController GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Verify if interstitial is ready first.
        /// </summary>
        public void ShowInterstitial()
        {
            if (AdMob_Manager.Instance.IntIsReady)
            {
                AdMob_Manager.Instance.ShowInterstitial(false);
            }
        }
    }
}

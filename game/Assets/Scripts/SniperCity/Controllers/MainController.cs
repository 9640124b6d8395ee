/*
 * Holds session state across scene loads: whether the saved config has been loaded, which level is
 * being played and how many reloads have happened in a row. Initialize loads Config once.
 * SetLevelId must run before SetLevel, which records the outcome for that index. Scene changes go
 * through LoadingScreenManger, and every second consecutive reload shows an interstitial ad.
 */
using Assets.Scripts.SniperCity;
using UnityEngine;

namespace Assets.Scripts.SniperCity.Controllers
{
    public class MainController
    {
        private static readonly MainController _instance = new MainController();

        #region Private Properties

        private bool _isInit;

        private int _levelId;

        private int _wasRestarts;

        #endregion Private Properties

        #region Constructor

        private MainController()
        {
            _isInit = false;
            _levelId = -1;
            _wasRestarts = 0;
            // Runs once when the singleton is built, so the screen stays awake from then on.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        #endregion Constructor

        #region Properties

        public bool IsInit
        {
            get { return _isInit; }
        }

        public int Level
        {
            get
            {
                return _levelId;
            }
        }

        #endregion Properties

        #region Methods

        public static MainController GetInstance()
        {
            return _instance;
        }

        public void Initialize()
        {
            // Guard so that Config.Load runs only on the first call.
            if (_isInit == true)
                return;
            Config.GetInstance().Load();
            _isInit = true;
        }


        /// <summary>
        /// Requires a valid index from SetLevelId, because the initial -1 would throw. Access is
        /// always overwritten, but Status only moves to a greater LevelStatus value, so a later
        /// lesser value keeps the stored one.
        /// </summary>
        public void SetLevel(bool acces, LevelStatus status)
        {
            Config.GetInstance().Levels[_levelId].Access = acces;
            if (Config.GetInstance().Levels[_levelId].Status < status)
            {
                Config.GetInstance().Levels[_levelId].Status = status;
            }
        }

        public void SetLevelId(int id)
        {
            _levelId = id;
        }

        public void SetNextLevelId()
        {
            if (_levelId + 1 < Config.GetInstance().Levels.Length)
            {
                _levelId++;
            }
        }

        public void LoadMenu()
        {
            _wasRestarts = 0;
            LoadingScreenManger.LoadScene(0);
        }

        public void LoadGame()
        {
            LoadingScreenManger.LoadScene(1);
        }

        public void ReloadGame()
        {
            _wasRestarts++;
            // Example: the first reload sets the count to 1 and just loads. The second reaches 2,
            // shows the ad and resets to 0. LoadMenu also resets the count.
            if (_wasRestarts == 2)
            {
                AdController.GetInstance().ShowInterstitial();
                _wasRestarts = 0;
            }
            LoadingScreenManger.LoadScene(1);
        }

        #endregion

    }
}

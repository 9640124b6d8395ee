using UnityEngine;

namespace Assets.Scripts.SniperCity
{
    /// <summary>
    /// The Config.cs
    /// </summary>
    /// <remarks>
    /// The Settings, Inventory, Money are serializable JSON also.
    /// </remarks>
    [System.Serializable]
    public class Config
    {
        /// <summary>
        /// The settings.
        /// </summary>
        public Settings Settings;

        /// <summary>
        /// The money.
        /// </summary>
        public Money Money;

        /// <summary>
        /// The inventory.
        /// </summary>
        public Inventory Inventory;

        /// <summary>
        /// The levels.
        /// </summary>
        public Level[] Levels;

        /// <summary>
        /// Instance of class.
        /// </summary>
        private static readonly Config _instance = new Config();

        private Config()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        /// <summary>
        /// Get the static instance of Config.cs.
        /// </summary>
        /// <returns>The Config.cs instance.</returns>
        public static Config GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Load the Json saved in preferences.
        /// </summary>
        /// <remarks>
        /// Load default if it have not found a type saved in Json.
        /// </remarks>
        public void Load()
        {
            string json = PlayerPrefs.GetString("Config");
            if (!string.IsNullOrEmpty(json))
            {
                JsonUtility.FromJsonOverwrite(json, this);
            }
            else
            {
                Initialize();
                Save();
            }
        }

        /// <summary>
        /// Save the current Json.
        /// </summary>
        public void Save()
        {
            string json = ConvertToJSON();
            PlayerPrefs.SetString("Config", json);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Initialize the class if not found.
        /// </summary>
        private void Initialize()
        {
            Settings = new Settings();
            Money = new Money();
            Inventory = new Inventory();
            Inventory.Items = new Item[]
            {
                new Item
                {
                    Name = "M24 SWS MK",
                    Id = "rifle1",
                    Price = 0,
                    Access = true
                },
                new Item
                {
                    Name = "AWM 338 L115A3",
                    Id = "rifle2",
                    Price = 1000,
                    Access = false
                },
                new Item
                {
                    Name = "Remington MSR",
                    Id = "rifle3",
                    Price = 3000,
                    Access = false
                },
                new Item
                {
                    Name = "Barrett M90",
                    Id = "rifle4",
                    Price = 6000,
                    Access = false
                },
                new Item
                {
                    Name = "CheyTac M-200",
                    Id = "rifle5",
                    Price = 10000,
                    Access = false
                }
            };
            Inventory.Current = Inventory.Items[0];
            Levels = new Level[30];
            for (int i = 0; i < Levels.Length; i++)
                Levels[i] = new Level();
            Levels[0].Access = true;
        }

        /// <summary>
        /// Convert the Config.cs to Json.
        /// </summary>
        private string ConvertToJSON()
        {
            return JsonUtility.ToJson(this);
        }
    }
}

using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    /// <summary>
    /// The menu that display the settings panel.
    /// </summary>
    public class SettingsPanel : UnityPanel
    {
        /// <summary>
        /// The button for save the settings and go back to main menu.
        /// </summary>
        public Button Apply;

        /// <summary>
        /// The instance of MenuPanelsManager.
        /// </summary>
        private MenuPanelsManager _mainMenu;

        public override Panel Type
        {
            get
            {
                return Panel.Settings;
            }
        }

        public override void Initialize()
        {
            _mainMenu = FindObjectOfType<MenuPanelsManager>();
            Apply.onClick.AddListener(ApplyHandler);
        }

        /// <summary>
        /// Save the settings and go back to main menu.
        /// </summary>
        private void ApplyHandler()
        {
            _mainMenu.PlayOnClick();
            Config.GetInstance().Save();
            _mainMenu.SwitchPanel(Panel.Main);
        }

        /// <summary>
        /// Modify the sensitivity.
        /// </summary>
        /// <param name="value">The value given by slider.</param>
        public void OnSensitivityChange(float value)
        {
            Config.GetInstance().Settings.Sensitivity = value;
        }

        /// <summary>
        /// Modify the handed.
        /// </summary>
        /// <param name="value">The value of handed.</param>
        public void OnHandedChange(int value)
        {
            Config.GetInstance().Settings.Hand = (Hand)value;
        }
    }
}

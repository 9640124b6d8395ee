/*
 * Keeps the in-game panels and shows only one at a time. Initialize gathers seven panels from the
 * scene, initializes each, hides them all and opens the Game panel. Each later SwitchPanel call
 * closes and deactivates the current panel before activating and opening the next. GetPanel lets
 * other code reach a panel by its class, and PlayOnClick plays the shared tap sound.
 */
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Panels;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Managers
{
    public class GamePanelsManager : MonoBehaviour
    {
        public AudioSource FX;
        public AudioClip Tap;

        private List<UnityPanel> _unityPanels;

        private UnityPanel _openPanel;

        /// <summary>
        /// Panels are found with FindObjectOfType, so they must be active when this runs.
        /// Initialize must also come before SwitchPanel or GetPanel.
        /// </summary>
        public void Initialize()
        {
            _unityPanels = new List<UnityPanel>();

            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Game));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Pause));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Win));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Lose));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.OutOfAmmo));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Complete));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.SelectWeapon));

            foreach (UnityPanel panel in _unityPanels)
            {
                panel.Initialize();
            }

            HideAllPanels();
            SwitchPanel(Panel.Game);
        }

        public void SwitchPanel(Panel panelType)
        {
            // Single throws if no panel or more than one has this type. Asking for the panel that
            // is already open returns without change.
            UnityPanel unityPanel = (from p in _unityPanels where p.Type == panelType select p).Single();

            if (_openPanel != null && _openPanel.Type == unityPanel.Type)
                return;

            if (_openPanel != null)
            {
                _openPanel.Close();
                _openPanel.gameObject.SetActive(false);
                _openPanel = null;
            }

            unityPanel.gameObject.SetActive(true);
            unityPanel.Open();

            _openPanel = unityPanel;
        }

        private void HideAllPanels()
        {
            foreach (UnityPanel panel in _unityPanels)
            {
                panel.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Matches the exact runtime class; Single throws if none matches.
        /// </summary>
        public T GetPanel<T>() where T : UnityPanel
        {
            return ((from p in _unityPanels where p.GetType() == typeof(T) select p).Single()) as T;
        }

        public void PlayOnClick()
        {
            FX.PlayOneShot(Tap);
        }
    }
}

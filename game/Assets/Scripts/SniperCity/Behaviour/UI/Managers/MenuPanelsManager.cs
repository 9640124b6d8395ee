/*
 * Menu-scene counterpart of the in-game panel manager. On Start it requests an interstitial ad
 * load, gathers the five menu panels, initializes and hides each one, then opens Main. SwitchPanel
 * keeps a single open panel by closing and deactivating the old one before activating and opening
 * the new one.
 */
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Panels;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Managers
{
    public class MenuPanelsManager : MonoBehaviour
    {
        public AudioSource FX;
        public AudioClip Tap;

        private List<UnityPanel> _unityPanels;

        private UnityPanel _openPanel;

        void Start()
        {
            AdMob_Manager.Instance.LoadInterstitial(false, false);

            _unityPanels = new List<UnityPanel>();

            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Main));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Level));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Settings));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.Store));
            _unityPanels.Add(UnityPanel.CreatePanel(Panel.PreClose));

            // Each panel is initialized while still active and then hidden in the same pass.
            foreach (UnityPanel panel in _unityPanels)
            {
                panel.Initialize();
                panel.gameObject.SetActive(false);
            }

            SwitchPanel(Panel.Main);
        }

        public void SwitchPanel(Panel panelType)
        {
            // Single throws unless exactly one panel has this type; switching to the panel that is
            // already open does nothing.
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

        public void PlayOnClick()
        {
            FX.PlayOneShot(Tap);
        }
    }
}

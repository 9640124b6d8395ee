/*
 * In-game HUD panel holding the radar, joystick, scope, health bar, ammo text, crosshair and
 * buttons. Initialize wires Pause and Select to panel switches. Aim and Fire get their handlers
 * later from outside through SetAimHandler and SetFireHandler. Each time the panel is enabled, the
 * weapon icon is reloaded for the current inventory item, and a right-hand setting mirrors the
 * controls horizontally.
 */
using System.IO;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using Assets.Scripts.SniperCity.Behaviour.UI.Base;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Panels
{
    public class GamePanel : UnityPanel
    {
        public Radar Radar;
        public Joystick Joystick;
        public Scope Scope;

        public Slider Health;

        public Button Pause;
        public Button Aim;
        public Button Fire;
        public Button Select;

        public Image Crosshair;
        public Image Icon;
        public Text Ammo;

        public override Panel Type { get { return Panel.Game; } }

        private GamePanelsManager _gamePanelsManager;

        /// <summary>
        /// Runs on every activation, such as a return from the SelectWeapon panel, so the icon
        /// follows a weapon change.
        /// </summary>
        void OnEnable()
        {
            UpdateWeaponIcon(Config.GetInstance().Inventory.Current.Id);
        }

        public override void Initialize()
        {
            _gamePanelsManager = FindObjectOfType<GamePanelsManager>();

            Radar.Initialize();

            Pause.onClick.AddListener(PauseHandler);
            Select.onClick.AddListener(SelectHandler);

            if (Config.GetInstance().Settings.Hand == Hand.Right)
                SetRightHand();
        }

        public void SetCrosshair(bool active)
        {
            Crosshair.gameObject.SetActive(active);
        }

        /// <summary>
        /// A cage of 5 and an amount of 20 show as "5/20".
        /// </summary>
        public void SetAmmo(int cage, int amount)
        {
            Ammo.text = string.Format("{0}/{1}", cage, amount);
        }

        /// <summary>
        /// Each call adds another listener instead of replacing earlier ones.
        /// </summary>
        public void SetAimHandler(UnityAction aimHandler)
        {
            Aim.onClick.AddListener(aimHandler);
        }
        public void SetFireHandler(UnityAction fireHandler)
        {
            Fire.onClick.AddListener(fireHandler);
        }

        private void PauseHandler()
        {
            _gamePanelsManager.PlayOnClick();
            _gamePanelsManager.SwitchPanel(Panel.Pause);
        }

        private void SelectHandler()
        {
            _gamePanelsManager.PlayOnClick();
            _gamePanelsManager.SwitchPanel(Panel.SelectWeapon);
        }

        private void UpdateWeaponIcon(string id)
        {
            Icon.sprite = LoadSprite(id);
        }

        /// <summary>
        /// Moves the joystick to the bottom-right anchor and Fire and Aim to the bottom-left
        /// anchor. Each x offset is negated so its distance from the edge is kept: a joystick at x
        /// 150 from the left corner ends at -150 from the right corner. Scope.Zoom keeps its
        /// anchors and only has its x negated.
        /// </summary>
        private void SetRightHand()
        {
            float x = (Joystick.GetComponent<RectTransform>().anchoredPosition.x) * -1f;
            float y = Joystick.GetComponent<RectTransform>().anchoredPosition.y;

            Joystick.GetComponent<RectTransform>().anchorMin = Vector2.right;
            Joystick.GetComponent<RectTransform>().anchorMax = Vector2.right;
            Joystick.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);

            x = (Fire.GetComponent<RectTransform>().anchoredPosition.x) * -1f;
            y = Fire.GetComponent<RectTransform>().anchoredPosition.y;

            Fire.GetComponent<RectTransform>().anchorMin = Vector2.zero;
            Fire.GetComponent<RectTransform>().anchorMax = Vector2.zero;
            Fire.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);

            x = (Aim.GetComponent<RectTransform>().anchoredPosition.x) * -1f;
            y = Aim.GetComponent<RectTransform>().anchoredPosition.y;

            Aim.GetComponent<RectTransform>().anchorMin = Vector2.zero;
            Aim.GetComponent<RectTransform>().anchorMax = Vector2.zero;
            Aim.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);

            x = (Scope.Zoom.GetComponent<RectTransform>().anchoredPosition.x) * -1f;
            y = Scope.Zoom.GetComponent<RectTransform>().anchoredPosition.y;

            Scope.Zoom.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
        }

        /// <summary>
        /// Loads from a GunIcon folder under Resources, with the id as the file name; a missing
        /// sprite gives null.
        /// </summary>
        private Sprite LoadSprite(string id)
        {
            return Resources.Load<Sprite>(Path.Combine("GunIcon", id));
        }
    }
}

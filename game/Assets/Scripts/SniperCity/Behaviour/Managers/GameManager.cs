/*
 * Runs play for one level. Awake places the player and spawns enemies through LevelManager,
 * initializes the other managers, then wires ControllerGame's finish and enemy-fire callbacks and
 * the game panel's aim, fire and scope controls. Each frame the joystick turns the player and the
 * radar is updated. Aim toggles the scope view, and firing or a weapon change refreshes the ammo
 * display. A finished game deactivates the player, records rewards on winning outcomes and shows
 * the matching panel after a half-second delay.
 */
using System.Collections;
using Assets.Scripts.SniperCity;
using Assets.Scripts.SniperCity.Behaviour.UI;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Behaviour.UI.Panels;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;

namespace Assets.Scripts.SniperCity.Behaviour.Managers
{
    public class GameManager : MonoBehaviour
    {
        #region Variables

        [Header("Managers")]
        public PlayerManager PlayerManager;
        public WeaponsManager WeaponsManager;
        public GamePanelsManager GamePanelsManager;
        public LevelManager LevelManager;

        private GamePanel _gamePanel;
        private bool _aim;
        private float _delay;

        #endregion

        #region MonoBehaviour

        private void Awake()
        {
            _delay = 0.5f;
            // LevelManager runs first so the player is in place and enemies exist before the other
            // managers set up; Initialize comes last because it reads the weapon and panels those
            // managers prepare.
            LevelManager.Initialize(PlayerManager);
            PlayerManager.Initialize();
            WeaponsManager.Initialize();
            GamePanelsManager.Initialize();
            Initialize();
        }

        private void Start()
        {
            // Runs in Start, so every Awake in the scene, including this level setup, has already
            // finished.
            ControllerGame.GetInstance().FinishInit();
        }

        private void Update()
        {
            PlayerManager.SetRotation(_gamePanel.Joystick.Position);
            _gamePanel.Radar.Detected();
        }

        #endregion

        #region Behaviour manipulation

        public void Initialize()
        {
            // Assignment rather than += replaces any earlier handler, so only this manager reacts
            // to a finished game or to enemy fire.
            ControllerGame.GetInstance().OnFinishedGame = FinishedGameHandler;
            ControllerGame.GetInstance().OnEnemyShooting = EnemyShootingHandler;
            WeaponsManager.OnWeaponUpdate = WeaponUpdateHandler;
            // Play starts unaimed; AimHandler flips this flag on each press.
            _aim = false;
            _gamePanel = GamePanelsManager.GetPanel<GamePanel>();
            _gamePanel.Scope.SetScopeHandler(WeaponsManager.ScopeHandler);
            _gamePanel.SetAimHandler(AimHandler);
            _gamePanel.SetFireHandler(FireHandler);
            SetAmmo();
        }

        #region Inner functions

        private void SetAmmo()
        {
            _gamePanel.SetAmmo(WeaponsManager.Weapon.CurrentCage, WeaponsManager.Weapon.Ammo);
        }

        private void AimHandler()
        {

            _aim = !_aim;
            // The crosshair shows only outside the scope, and the weapon model is hidden while the
            // scope is up.
            _gamePanel.SetCrosshair(!_aim);
            _gamePanel.Scope.gameObject.SetActive(_aim);
            // Zoom steps run from 0 to the last Multiplicity index; a weapon with three entries
            // gives a slider range of 0 to 2.
            _gamePanel.Scope.Zoom.maxValue = WeaponsManager.Weapon.Multiplicity.Length - 1;

            if (_aim)
                WeaponsManager.HideWeapon();
            else
                WeaponsManager.ShowWeapon();

            WeaponsManager.Weapon.Aim(_aim);
        }

        private void FireHandler()
        {
            WeaponsManager.FireWeapon();
            SetAmmo();
        }

        private void WeaponUpdateHandler()
        {
            // If the scope is up, calling AimHandler flips it back off, so play resumes out of the
            // scope after a weapon update; ammo is refreshed either way.
            if (_aim)
                AimHandler();
            SetAmmo();
        }

        private void EnemyShootingHandler(float damage)
        {
            PlayerManager.SetDamage(damage, _gamePanel.Health);
        }

        private void FinishedGameHandler(Finished finished)
        {
            PlayerManager.DeactivatePlayer();
            // Out of ammo and death only show a panel. Complete, and every other value through the
            // kill-all branch, first go through ToEndTheLevel to pay the reward and save.
            switch (finished)
            {
                case Finished.OutOfAmmo:
                    FinishedOutOfAmmo();
                    break;
                case Finished.Complete:
                    FinishedCompleteGame(ToEndTheLevel());
                    break;
                case Finished.PlayerDie:
                    FinishedDie();
                    break;
                default:
                    FinishedKillAll(ToEndTheLevel());
                    break;
            }
        }

        #endregion

        #region FinishedGame

        private DetailsLevelCompletion ToEndTheLevel()
        {
            // The reward comes from the kill count and the player's remaining health. Its Status
            // sets the level state and stars, and its MoneyReward is added to the balance before
            // saving.
            var details = Reward.GetInstance().GetReward(ControllerGame.GetInstance().Kills, PlayerManager.Health);
            LevelManager.SetLevelState(details.Status, MainController.GetInstance().Level);
            Config.GetInstance().Money.Add(details.MoneyReward);
            Config.GetInstance().Save();
            return details;
        }

        private void FinishedKillAll(DetailsLevelCompletion detail)
        {
            // Stars and reward are set on the win panel before the delayed switch, so the panel
            // opens already filled in.
            GamePanelsManager.GetPanel<WinPanel>().Stars.SetStars(detail.Status);
            GamePanelsManager.GetPanel<WinPanel>().SetReward(detail.MoneyReward);
            StartCoroutine(ShowPanelWithDelay(_delay, Panel.Win));
        }

        private void FinishedDie()
        {
            StartCoroutine(ShowPanelWithDelay(_delay, Panel.Lose));
        }

        private void FinishedCompleteGame(DetailsLevelCompletion detail)
        {
            GamePanelsManager.GetPanel<CompletePanel>().Stars.SetStars(detail.Status);
            GamePanelsManager.GetPanel<CompletePanel>().SetReward(detail.MoneyReward);
            StartCoroutine(ShowPanelWithDelay(_delay, Panel.Complete));
        }

        private void FinishedOutOfAmmo()
        {
            StartCoroutine(ShowPanelWithDelay(_delay, Panel.OutOfAmmo));
        }

        private IEnumerator ShowPanelWithDelay(float delay, Panel panel)
        {
            // WaitForSeconds counts scaled time, so with Time.timeScale at zero the panel would
            // never switch.
            yield return new WaitForSeconds(delay);
            GamePanelsManager.SwitchPanel(panel);
        }

        #endregion


        #endregion
    }
}

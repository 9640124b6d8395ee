/*
 * The sniper. Initialize gives it full health. SetRotation turns it by the joystick, scaled by the
 * saved sensitivity and the frame time, yaw and pitch on the sniper itself (the weapon owns the
 * camera's local angles for recoil). SetDamage lowers the health, shows it on the health bar and
 * reports the player's death once. A deactivated player neither turns nor takes damage.
 */
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.Managers
{
    public class PlayerManager : MonoBehaviour
    {
        #region Variables

        /// <summary>
        /// Degrees turned each second with the joystick at its rim and sensitivity 1.
        /// </summary>
        public float TurnSpeed = 45f;

        private float _health;
        private bool _active;
        private float _yaw, _pitch;

        public float Health { get { return _health; } }

        #endregion

        #region Behaviour manipulation

        public void Initialize()
        {
            _health = Values.PlayerMaxHealth;
            _active = true;
            _yaw = transform.eulerAngles.y;
            _pitch = Mathf.DeltaAngle(0f, transform.eulerAngles.x);
        }

        public void SetRotation(Vector2 direction)
        {
            if (!_active)
                return;

            float step = TurnSpeed * Config.GetInstance().Settings.Sensitivity * Time.deltaTime;
            _yaw += direction.x * step;
            _pitch -= direction.y * step;
            transform.rotation = Quaternion.Euler(_pitch, _yaw, 0f);
        }

        public void SetDamage(float damage, Slider health)
        {
            if (!_active)
                return;

            _health = Mathf.Max(0f, _health - damage);
            health.value = _health;

            if (_health <= 0f)
            {
                DeactivatePlayer();
                ControllerGame.GetInstance().FinishedGame(Finished.PlayerDie);
            }
        }

        public void DeactivatePlayer()
        {
            _active = false;
        }

        #endregion
    }
}

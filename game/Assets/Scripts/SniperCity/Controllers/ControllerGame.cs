using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.SniperCity.Controllers
{
    /// <summary>
    /// ControllerGame controller.
    /// </summary>
    public class ControllerGame
    {
        /// <summary>
        /// Events when game is initialized.
        /// </summary>
        public static event Action gameInitialized;

        /// <summary>
        /// Event when the game has finished.
        /// </summary>
        public Action<Finished> OnFinishedGame;

        /// <summary>
        /// Event triggered by bot or player when hit target.
        /// </summary>
        public System.Action<float> OnEnemyShooting;

        /// <summary>
        /// The enemy count.
        /// </summary>
        private int _enemyCount;

        /// <summary>
        /// Determines if hit any valid object.
        /// </summary>
        private bool _isHit;

        /// <summary>
        /// Raycast Ray.
        /// </summary>
        private Ray _ray;

        /// <summary>
        /// Information retrieved from raycast.
        /// </summary>
        private RaycastHit _hit;

        /// <summary>
        /// Collider with component Damageable.
        /// </summary>
        private Damageable _damageable;

        /// <summary>
        /// Dead enemies by id.
        /// </summary>
        private Dictionary<int, Kill> _deadEnemy;

        /// <summary>
        /// Instance of ControllerGame class.
        /// </summary>
        private static readonly ControllerGame _instance = new ControllerGame();

        /// <summary>
        /// Create controllers instance.
        /// </summary>
        private ControllerGame()
        {
            _deadEnemy = new Dictionary<int, Kill>();
            _enemyCount = 0;
        }

        public List<Kill> Kills { get { return _deadEnemy.Values.ToList(); } }

        /// <summary>
        /// Singleton approach.
        /// </summary>
        /// <returns>ControllerGame instance.</returns>
        public static ControllerGame GetInstance()
        {
            return _instance;
        }

        public void FinishInit()
        {
            if (gameInitialized != null)
                gameInitialized();
        }

        /// <summary>
        /// Resets the enemies count.
        /// </summary>
        public void ResetEnemyCount()
        {
            _enemyCount = 0;
            _deadEnemy.Clear();
        }

        /// <summary>
        /// Sets the enemies count.
        /// </summary>
        /// <param name="count">Total enemies in the level.</param>
        public void SetEnemyCount(int count)
        {
            _enemyCount = count;
        }

        /// <summary>
        /// Checks if the Ray collide with a Enemy with LayerMask.
        /// </summary>
        /// <param name="length">Length of Ray.</param>
        /// <param name="layer">Layer of the objects.</param>
        /// <returns>The component Damageable.</returns>
        public Damageable DetectedTarget(float length, LayerMask layer)
        {
            _damageable = null;
            _ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
            _isHit = Physics.Raycast(_ray, out _hit, length, layer);
            if (_isHit && _hit.collider != null)
            {
                _damageable = _hit.collider.GetComponent<Damageable>();
            }
            return _damageable;
        }

        /// <summary>
        /// Activates blood particle depending of the hit position.
        /// </summary>
        /// <param name="blood">Blood particle to render.</param>
        public void BloodFX(ParticleSystem blood)
        {
            blood.transform.position = _hit.point;
            blood.Play();
        }

        /// <summary>
        /// Mark the enemy as dead.
        /// In addition, checks if the game has finished.
        /// </summary>
        /// <param name="id">ID of enemy.</param>
        /// <param name="kill">Kill details.</param>
        public void EnemyDie(int id, Kill kill)
        {
            _deadEnemy.Add(id, kill);
            if (_deadEnemy.Count == _enemyCount)
            {
                if (MainController.GetInstance().Level + 1 < Config.GetInstance().Levels.Length)
                {
                    FinishedGame(Finished.EnemysDead);
                }
                else
                {
                    FinishedGame(Finished.Complete);
                }
            }
        }

        /// <summary>
        /// Manage event of enemy and player shooting.
        /// </summary>
        /// <param name="damage">Damage caused by enemy or player.</param>
        public void EnemyShoot(float damage)
        {
            if (OnEnemyShooting != null)
                OnEnemyShooting(damage);
        }

        /// <summary>
        /// Trigger event when the game is finished.
        /// </summary>
        /// <param name="finished">The reason of why finished.</param>
        public void FinishedGame(Finished finished)
        {
            if (OnFinishedGame != null)
                OnFinishedGame(finished);
        }
    }
}

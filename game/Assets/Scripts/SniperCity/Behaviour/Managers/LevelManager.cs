/*
 * Sets up the current level and records its outcome. Initialize moves the player to the level's
 * sniper transform, calls Spawn on each of its spawners, and sets ControllerGame's enemy count
 * from the number of spawners. SetLevelState unlocks the next level on any status but NonSuccess,
 * then saves.
 */
using Assets.Scripts.SniperCity;
using Assets.Scripts.SniperCity.Controllers;
using UnityEngine;

namespace Assets.Scripts.SniperCity.Behaviour.Managers
{
    public class LevelManager : MonoBehaviour
    {
        #region Variables

        public LevelSpawner[] Levels;

        #endregion
        #region Behaviour manipulation 

        public void Initialize(PlayerManager Player)
        {
            // MainController's Level indexes Levels directly, so it must lie within the array set
            // in the inspector.
            Player.transform.position = Levels[MainController.GetInstance().Level].Position;
            Player.transform.rotation = Levels[MainController.GetInstance().Level].Rotation;

            int capacity = Levels[MainController.GetInstance().Level].Spawners.Length;

            for (int i = 0; i < capacity; i++)
            {
                Levels[MainController.GetInstance().Level].Spawners[i].Spawn();
            }

            // The count is reset first, then set from the spawner count: four spawners give 4.
            ControllerGame.GetInstance().ResetEnemyCount();
            ControllerGame.GetInstance().SetEnemyCount(capacity);
        }

        public void SetLevelState(LevelStatus status, int level)
        {
            if (status != LevelStatus.NonSuccess)
            {
                MainController.GetInstance().SetLevel(true, status);
                // The last level has nothing to unlock: with 10 levels, finishing level 9 changes
                // no access.
                if (level < Config.GetInstance().Levels.Length - 1)
                    Config.GetInstance().Levels[level + 1].Access = true;
            }
            // Saves on NonSuccess as well.
            Config.GetInstance().Save();
        }
        #endregion
    }
}

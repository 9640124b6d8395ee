/*
 * Saved progress for one level. A new level starts locked and Unfinished until
 * MainController.SetLevel updates it.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.SniperCity
{
    [Serializable]
    public class Level
    {
        public bool Access;

        public LevelStatus Status;

        public Level()
        {
            Access = false;
            Status = LevelStatus.Unfinished;
        }
    }
}

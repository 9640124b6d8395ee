/*
 * Serializable player preferences. Sensitivity defaults to 1.25, within the 0.5 to 2.0 bounds
 * stored alongside it, and Hand defaults to Right. The constructor does not clamp.
 */
using Assets.Scripts.SniperCity;
using System;
using UnityEngine;

namespace Assets.Scripts.SniperCity
{
    [Serializable]
    public class Settings
    {
        public float Sensitivity;

        public Hand Hand;

        public float minSensitivity = 0.5f;
        public float maxSensitivity = 2.0f;

        public Settings()
        {
            Sensitivity = 1.25f;
            Hand = Hand.Right;
        }

    }

}

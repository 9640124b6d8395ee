/*
 * Keeps the player's current weapon in the scene and routes shooting through it. Initialize and
 * UpdateWeapon swap in the weapon whose id matches the inventory's current item, park the old one
 * under ParentWeapons, and hook the new weapon's OnShoot to OnShootHandler. That handler asks
 * ControllerGame for the target under the aim and applies damage. For head hits it waits until the
 * headshot camera clip ends. ScopeHandler and the layer helpers drive the zoom and the weapon
 * camera's culling mask.
 */
using UnityEngine;

using Assets.Scripts.SniperCity.Behaviour.Weapons.Base;

using Assets.Scripts.SniperCity.Controllers;

namespace Assets.Scripts.SniperCity.Behaviour.Managers
{
    public class WeaponsManager : MonoBehaviour
    {
        [Header("Weapon")]
        public Transform ParentWeapons;
        public Transform Position;
        public Weapon[] Weapons;
        public string ShowLayer;
        public string HideLayer;

        [Header("Other")]
        public ParticleSystem Blood;
        public LayerMask LayerToHit;

        public HeadshotHandler HeadshotHandler;

        public System.Action OnWeaponUpdate;

        private Weapon _weapon;
        public Weapon Weapon { get { return _weapon; } }

        /// <summary>
        /// Last whole zoom step applied to the weapon; ScopeHandler uses it to work out how many
        /// ZoomIn or ZoomOut calls to make.
        /// </summary>
        private int _zoomValue;

        public void Initialize()
        {
            _zoomValue = 0;
            UpdateWeapon();
        }

        public void HideWeapon()
        {
            _weapon.WeaponCamera.cullingMask = GetLayerMask(HideLayer);
        }

        public void ShowWeapon()
        {
            _weapon.WeaponCamera.cullingMask = GetLayerMask(ShowLayer);
        }

        /// <summary>
        /// The old weapon is reparented under ParentWeapons before the new one is created, so it no
        /// longer sits at Position. OnWeaponUpdate fires only after OnShoot is wired to the new
        /// weapon.
        /// </summary>
        public void UpdateWeapon()
        {
            if (_weapon != null)
            {
                _weapon.transform.SetParent(ParentWeapons);
                _weapon.transform.localPosition = Vector3.zero;
                _weapon = null;
            }

            ActiveWeapon();

            _weapon = Weapon.CreateWeapon(Config.GetInstance().Inventory.Current.Id);
            _weapon.transform.SetParent(Position);
            _weapon.transform.localPosition = Vector3.zero;
            _weapon.OnShoot = OnShootHandler;

            if (OnWeaponUpdate != null)
                OnWeaponUpdate();
        }

        /// <summary>
        /// Steps from the stored level to the truncated target one call at a time. From 0 with 3.7
        /// it calls ZoomIn three times and stores 3; a later call with 1 then calls ZoomOut twice.
        /// </summary>
        public void ScopeHandler(float multiplicity)
        {
            for (int i = _zoomValue; i < (int)multiplicity; i++)
                _weapon.ZoomIn();
            for (int i = _zoomValue; i > (int)multiplicity; i--)
                _weapon.ZoomOut();

            _zoomValue = (int)multiplicity;
        }

        /// <summary>
        /// The game ends for lack of ammo only when both the loaded count and the reserve are zero
        /// or below; otherwise Fire is called.
        /// </summary>
        public void FireWeapon()
        {
            if (Weapon.CurrentCage <= 0 && Weapon.Ammo <= 0)
                ControllerGame.GetInstance().FinishedGame(Finished.OutOfAmmo);
            else
                Weapon.Fire();
        }

        private void OnShootHandler()
        {
            Damageable result = ControllerGame.GetInstance().DetectedTarget(Camera.main.farClipPlane, LayerToHit);

            // The type is compared exactly, so a subclass of DamageBody or DamageHead matches
            // neither branch, and a null result does nothing.
            if (result != null && result.GetType() == typeof(DamageBody))
            {
                ControllerGame.GetInstance().BloodFX(Blood);
                result.Hit((int)_weapon.Damage);
            }
            else if (result != null && result.GetType() == typeof(DamageHead))
            {
                StartCoroutine(ShowHeadshotClip(HeadshotHandler, result));
            }
        }

        /// <summary>
        /// Damage is read from _weapon after the clip ends, so the weapon current at that moment
        /// decides the hit.
        /// </summary>
        private System.Collections.IEnumerator ShowHeadshotClip(HeadshotHandler handler, Damageable result)
        {
            handler.ShowHeadshot(result.transform.position);

            while (handler.PresentCamera.IsPresent)
            {
                yield return null;
            }

            ControllerGame.GetInstance().BloodFX(Blood);
            result.Hit((int)_weapon.Damage);
        }

        private void ActiveWeapon()
        {
            for (int i = 0; i < Weapons.Length; i++)
            {
                if (Weapons[i].Id.Equals(Config.GetInstance().Inventory.Current.Id))
                    Weapons[i].gameObject.SetActive(true);
                else
                    Weapons[i].gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Builds a mask with only that layer's bit set; layer 8 gives 256.
        /// </summary>
        private int GetLayerMask(string layerName)
        {
            return 1 << LayerMask.NameToLayer(layerName);
        }
    }
}

using System;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.SniperCity.Behaviour.Weapons.Base
{
    /// <summary>
    /// Weapon abstract class.
    /// </summary>
    public abstract class Weapon : MonoBehaviour
    {
        /// <summary>
        /// State of gun.
        /// </summary>
        private enum GunState
        {
            Idle,
            Shoot,
            Bolt,
            Reload,
            Count
        }

        /// <summary>
        /// Handler called each frame for the current gun state.
        /// </summary>
        private delegate void UpdateDelegate();

        #region Inspector members

        /// <summary>
        /// Event that is triggered when a bullet was shoot.
        /// </summary>
        public Action OnShoot;

        /// <summary>
        /// The camera used in game. This should be the Camera component of Player.
        /// </summary>
        public Camera WeaponCamera;

        /// <summary>
        /// How many bullets can hold in each cage.
        /// </summary>
        public int Cage;

        /// <summary>
        /// How many they are.
        /// </summary>
        public int Ammo;

        /// <summary>
        /// Amount of damage per shoot.
        /// </summary>
        public float Damage;

        /// <summary>
        /// Velocity of BoltGun.
        /// </summary>
        public float BoltSpeed;

        /// <summary>
        /// Velocity of ReloadGun.
        /// </summary>
        public float ReloadSpeed;

        /// <summary>
        /// Controls the zoom.
        /// </summary>
        public int[] Multiplicity;

        /// <summary>
        /// Animator where animations are defined.
        /// </summary>
        public Animator Anim;

        /// <summary>
        /// Source that holds the sounds clips of weapon.
        /// </summary>
        public AudioSource AudioSource;

        [Header("Animation clip names")]
        /// <summary>
        /// Name of Idle animation.
        /// </summary>
        public string IdleClipName = "Idle";

        /// <summary>
        /// Name of Shoot animation.
        /// </summary>
        public string ShootClipName = "Shoot";

        /// <summary>
        /// Name of Bolt animation.
        /// </summary>
        public string BoltClipName = "Bolt";

        /// <summary>
        /// Name of Reload animation.
        /// </summary>
        public string ReloadClipName = "Reload";

        [Header("Sound clip names")]
        /// <summary>
        /// Sound of Shoot.
        /// </summary>
        public AudioClip ShootAudio;

        /// <summary>
        /// Sound of Bolt.
        /// </summary>
        public AudioClip BoltAudio;

        /// <summary>
        /// Sound of Reload.
        /// </summary>
        public AudioClip ReloadAudio;

        public AudioClip ZoomInAudio;
        public AudioClip ZoomOutAudio;
        #endregion

        #region Private members

        /// <summary>
        /// The total of bullets inside the cage.
        /// </summary>
        private int _currentCage;

        /// <summary>
        /// Whether the weapon is aiming.
        /// </summary>
        private bool _isAim;

        private int _multiplicityIndex;

        /// <summary>
        /// The _zoom when aim is activated, and wants to simulate scope feature.
        /// </summary>
        private float _targetFieldOfView;

        /// <summary>
        /// Speed that aims.
        /// </summary>
        private float _smooth;

        /// <summary>
        /// Used for controlling the recoil.
        /// </summary>
        private float _totalRecoilY, _totalRecoilX;

        /// <summary>
        /// _state of gun.
        /// </summary>
        private GunState _gunState;

        /// <summary>
        /// Handlers for each gun state.
        /// </summary>
        private UpdateDelegate[] _updateDelegates;

        #endregion

        /// <summary>
        /// Public getter of Id.
        /// </summary>
        abstract public string Id { get; }

        /// <summary>
        /// Getter of _currentCage.
        /// </summary>
        public int CurrentCage
        {
            get
            {
                return _currentCage;
            }
        }

        /// <summary>
        /// Initialize the class arguments.
        /// </summary>
        void OnEnable()
        {
            _currentCage = Cage;
            Camera.main.ResetFieldOfView();
            _isAim = false;
            _targetFieldOfView = Camera.main.fieldOfView;
            _smooth = 8f;
            _totalRecoilY = 0f;
            _totalRecoilX = 0f;
            _updateDelegates = new UpdateDelegate[(int)GunState.Count];
            _updateDelegates[(int)GunState.Idle] = IdleHandler;
            _updateDelegates[(int)GunState.Shoot] = ShootHandler;
            _updateDelegates[(int)GunState.Bolt] = BoltHandler;
            _updateDelegates[(int)GunState.Reload] = ReloadHandler;
            _gunState = GunState.Idle;
        }

        /// <summary>
        /// Dispose delegates.
        /// </summary>
        void OnDestroy()
        {
            if (_updateDelegates != null)
            {
                for (int i = 0; i < (int)GunState.Count; ++i)
                {
                    _updateDelegates[i] = null;
                }
            }
            _updateDelegates = null;
        }

        /// <summary>
        /// Runs the handler of the current state, smooths the zoom and decays the recoil.
        /// </summary>
        void Update()
        {
            if (_updateDelegates[(int)_gunState] != null)
            {
                _updateDelegates[(int)_gunState].Invoke();
            }

            if (_isAim && Camera.main != null)
            {
                Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, _targetFieldOfView, Time.deltaTime * _smooth);
            }

            if (_totalRecoilX != 0f || _totalRecoilY != 0f)
            {
                if (_totalRecoilX >= 0f)
                    _totalRecoilX = Mathf.Clamp(_totalRecoilX - Time.deltaTime * 2f, 0f, float.MaxValue);
                else
                    _totalRecoilX = Mathf.Clamp(_totalRecoilX + Time.deltaTime * 2f, float.MinValue, 0f);

                if (_totalRecoilY >= 0f)
                    _totalRecoilY = Mathf.Clamp(_totalRecoilY - Time.deltaTime * 2f, 0f, float.MaxValue);
                else
                    _totalRecoilY = Mathf.Clamp(_totalRecoilY + Time.deltaTime * 2f, float.MinValue, 0f);
            }
        }

        /// <summary>
        /// Applies the recoil.
        /// </summary>
        void FixedUpdate()
        {
            if (Camera.main != null)
                Camera.main.transform.localEulerAngles = new Vector3(_totalRecoilY, _totalRecoilX);
        }

        /// <summary>
        /// Finds the weapon in the scene with the given id.
        /// </summary>
        /// <param name="id">The weapon Type wanted.</param>
        /// <returns>The weapon wanted.</returns>
        public static Weapon CreateWeapon(string id)
        {
            Weapon[] weapons = FindObjectsOfType<Weapon>();
            return weapons.Single(w => w.Id.Equals(id));
        }

        /// <summary>
        /// Controls the aiming.
        /// </summary>
        /// <param name="isAim">True = Aim</param>
        public virtual void Aim(bool isAim)
        {
            _isAim = isAim;
            if (_isAim)
            {
                _multiplicityIndex = -1;
                ZoomIn();
            }
            else
            {
                Camera.main.fieldOfView = 60f;
            }
        }

        /// <summary>
        /// Method that defines what is going to occur when triggering the button fire.
        /// </summary>
        public virtual void Fire()
        {
            Shoot();
        }

        /// <summary>
        /// Prints a reload message.
        /// </summary>
        public virtual void Reload()
        {
            print("Reload");
        }

        /// <summary>
        /// Increases the zoom.
        /// </summary>
        public virtual void ZoomIn()
        {
            if (_multiplicityIndex < Multiplicity.Length - 1)
            {
                PlayZoomInAudio();
                _multiplicityIndex++;
                _targetFieldOfView = Multiplicity[_multiplicityIndex];
            }
        }

        /// <summary>
        /// Decreases the zoom.
        /// </summary>
        public virtual void ZoomOut()
        {
            if (_multiplicityIndex > 0)
            {
                PlayZoomOutAudio();
                _multiplicityIndex--;
                _targetFieldOfView = Multiplicity[_multiplicityIndex];
            }
        }

        /// <summary>
        /// Applies random recoil effect to _totalRecoil.
        /// </summary>
        private void Recoil()
        {
            _totalRecoilY = UnityEngine.Random.Range(-1f, -2.5f);
            _totalRecoilX = 0f;
        }

        /// <summary>
        /// Play sound shoot.
        /// </summary>
        public void PlayShootAudio()
        {
            AudioSource.PlayOneShot(ShootAudio);
        }

        /// <summary>
        /// Play sound Bolt.
        /// </summary>
        public void PlayBoltAudio()
        {
            AudioSource.PlayOneShot(BoltAudio);
        }

        /// <summary>
        /// Play sound Reload.
        /// </summary>
        public void PlayReloadAudio()
        {
            AudioSource.PlayOneShot(ReloadAudio);
        }

        public void PlayZoomInAudio()
        {
            AudioSource.PlayOneShot(ZoomInAudio);
        }

        public void PlayZoomOutAudio()
        {
            AudioSource.PlayOneShot(ZoomOutAudio);
        }

        /// <summary>
        /// Manages the shooting.
        /// 
        /// Changes _gunState.
        /// Applies recoil.
        /// Reloads when the cage is emptied and Ammo is left.
        /// </summary>
        private void Shoot()
        {
            if (_gunState == GunState.Idle)
            {
                _currentCage--;
                if (_currentCage < 0 && Ammo != 0)
                {
                    _currentCage = Mathf.Min(Cage, Ammo);
                    Ammo -= _currentCage;
                    var reloadParameter = Anim.parameters.SingleOrDefault(p => p.name == "Reload");
                    if (reloadParameter != null)
                    {
                        Anim.speed = ReloadSpeed;
                        Anim.SetBool("Reload", true);
                        _gunState = GunState.Reload;
                    }
                    else
                    {
                        Anim.speed = BoltSpeed;
                        Anim.SetBool("Bolt", true);
                        _gunState = GunState.Bolt;
                    }
                    PlayReloadAudio();
                }
                else if (_currentCage >= 0 && Ammo >= 0)
                {
                    if (OnShoot != null)
                    {
                        OnShoot.Invoke();
                    }

                    Anim.SetBool("Shoot", true);
                    _gunState = GunState.Shoot;
                    PlayShootAudio();
                    Recoil();
                }
            }
        }

        /// <summary>
        /// Called periodically by Update routine when _gunState is Idle.
        /// </summary>
        private void IdleHandler()
        {
            Anim.speed = 1.0f;
        }

        /// <summary>
        /// Called periodically by Update routine when _gunState is Bolt.
        /// </summary>
        private void BoltHandler()
        {
            if (Anim.GetCurrentAnimatorStateInfo(0).IsName("Bolt") && !Anim.IsInTransition(0))
            {
                if (Anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
                {
                    Anim.SetBool("Bolt", false);
                    _gunState = GunState.Idle;
                }
            }
        }

        /// <summary>
        /// Called periodically by Update routine when _gunState is Reload
        /// </summary>
        private void ReloadHandler()
        {
            if (Anim.GetCurrentAnimatorStateInfo(0).IsName("Reload") && !Anim.IsInTransition(0))
            {
                if (Anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
                {
                    Anim.SetBool("Reload", false);
                    _gunState = GunState.Idle;
                }
            }
        }

        /// <summary>
        /// Called periodically by Update routine when _gunState is Shoot
        /// </summary>
        private void ShootHandler()
        {
            if (Anim.GetCurrentAnimatorStateInfo(0).IsName("Shoot") && !Anim.IsInTransition(0))
            {
                if (Anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
                {
                    Anim.speed = BoltSpeed;
                    Anim.SetBool("Bolt", true);
                    Anim.SetBool("Shoot", false);
                    _gunState = GunState.Bolt;
                    PlayBoltAudio();
                }
            }
        }
    }
}

/*
 * Base type for every UI panel. Each subclass reports its Panel value and wires itself up in
 * Initialize, while Open and Close drive an optional Animator through its "Open" bool. CreatePanel
 * maps a Panel value to the matching panel already in the scene.
 */
using UnityEngine;

using Assets.Scripts.SniperCity.Behaviour.UI.Panels;

namespace Assets.Scripts.SniperCity.Behaviour.UI.Base
{
    public abstract class UnityPanel : MonoBehaviour
    {
        public abstract Panel Type { get; }

        public abstract void Initialize();

        /// <summary>
        /// Looks up an existing instance rather than creating one; FindObjectOfType skips inactive
        /// objects and returns null when none is found. Panel.Main and any unlisted value both give
        /// MainPanel.
        /// </summary>
        public static UnityPanel CreatePanel(Panel panel)    
        {
            switch (panel)
            {
                case Panel.Level: return FindObjectOfType<LevelPanel>();
                case Panel.Settings: return FindObjectOfType<SettingsPanel>();
                case Panel.Store: return FindObjectOfType<StorePanel>();
                case Panel.PreClose: return FindObjectOfType<PreClosePanel>();
                case Panel.Pause: return FindObjectOfType<PausePanel>();
                case Panel.Win: return FindObjectOfType<WinPanel>();
                case Panel.Lose: return FindObjectOfType<LosePanel>();
                case Panel.OutOfAmmo: return FindObjectOfType<OutOfAmmoPanel>();
                case Panel.Complete: return FindObjectOfType<CompletePanel>();
                case Panel.SelectWeapon: return FindObjectOfType<SelectWeaponPanel>();
                case Panel.Game: return FindObjectOfType<GamePanel>();
                case Panel.Main:
                default: return FindObjectOfType<MainPanel>();
            }
        }

        /// <summary>
        /// Without an Animator, Open and Close change nothing, leaving visibility to the caller's
        /// SetActive.
        /// </summary>
        public virtual void Open()
        {
            Animator animator = GetComponent<Animator>();

            if (animator != null)
            {
                animator.SetBool("Open", true);
            }
        }

        public virtual void Close()
        {
            Animator animator = GetComponent<Animator>();

            if (animator != null)
            {
                animator.SetBool("Open", false);
            }
        }
    }
}

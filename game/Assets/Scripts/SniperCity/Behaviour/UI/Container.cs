/*
 * Fills its own transform with UI items instantiated from a template: either a page of level
 * toggles or one icon per store item. Each copy is reset to unit scale and zero local position
 * after reparenting.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI
{
    public class Container : MonoBehaviour
    {
        public int Size = 8;

        /// <summary>
        /// Adds at most Size items and advances the caller's index by ref, so each page continues
        /// where the last one stopped. For example, 20 levels with Size 8 fill pages of 8, 8 and 4.
        /// </summary>
        public void FillContainer(ref Assets.Scripts.SniperCity.Level[] levels, ref GameObject level, ref int index, ref ToggleGroup group)
        {
            for (int i = 0; i < Size; i++)
            {
                if (index >= levels.Length)
                    break;

                GameObject item = Instantiate(level);
                item.transform.SetParent(transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                item.GetComponent<UI.Level>().Toggle.group = group;
                item.GetComponent<UI.Level>().Initialize(ref index, ref levels[index]);
                index++;
            }
        }
        /// <summary>
        /// There is no page limit here; every item gets an icon.
        /// </summary>
        public void FillContainer(ref Item[] items, ref GameObject item)
        {
            for (int i = 0; i < items.Length; i++)
            {
                GameObject icon = Instantiate(item);
                icon.transform.SetParent(transform);
                icon.transform.localScale = Vector3.one;
                icon.transform.localPosition = Vector3.zero;
                icon.GetComponent<UI.WeaponItem>().Initialize(ref items[i]);
            }
        }
    }
}

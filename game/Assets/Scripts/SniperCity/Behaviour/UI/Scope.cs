using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.SniperCity.Behaviour.UI
{
    public class Scope : MonoBehaviour
    {
        /// <summary>
        /// Value of zoom slider.
        /// </summary>
        public Slider Zoom;

        private void OnEnable()
        {
            Zoom.value = Zoom.minValue;
        }

        /// <summary>
        /// Set a handler for slider.
        /// </summary>
        /// <param name="scopeHandler">This handler will be call by the event ValueChange of the slider.</param>
        public void SetScopeHandler(UnityAction<float> scopeHandler)
        {
            Zoom.onValueChanged.AddListener(scopeHandler);
        }
    }
}

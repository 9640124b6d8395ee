using UnityEngine;

namespace Assets.Scripts.SniperCity.Behaviour.UI
{
    /// <summary>
    /// Manage the level status.
    /// </summary>
    public class Stars : MonoBehaviour
    {
        /// <summary>
        /// GameObject that represent the level was finished.
        /// </summary>
        public GameObject Finished;

        /// <summary>
        /// GameObject that represent 1 star equipped.
        /// </summary>
        public GameObject Good;

        /// <summary>
        /// GameObject that represent 2 star equipped.
        /// </summary>
        public GameObject Excellent;

        /// <summary>
        /// Switch between status level by activating or deactivating GameObject.
        /// </summary>
        /// <param name="status">The level status to use.</param>
        public void SetStars(LevelStatus status)
        {
            switch (status)
            {
                case LevelStatus.Good:
                    Good.SetActive(true);
                    Finished.SetActive(false);
                    Excellent.SetActive(false);
                    break;
                case LevelStatus.Excellent:
                    Excellent.SetActive(true);
                    Finished.SetActive(false);
                    Good.SetActive(false);
                    break;
                default:
                    Finished.SetActive(true);
                    Good.SetActive(false);
                    Excellent.SetActive(false);
                    break;
            }
        }
    }
}

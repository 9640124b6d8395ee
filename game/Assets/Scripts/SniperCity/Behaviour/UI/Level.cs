/*
 * One button in the level list. It shows the 1-based level number and is clickable only when the
 * level is accessible. It also shows one of four status markers and reports its index to
 * MainController when switched on.
 */
using UnityEngine;
using UnityEngine.UI;

using Assets.Scripts.SniperCity.Controllers;

namespace Assets.Scripts.SniperCity.Behaviour.UI
{
    public class Level : MonoBehaviour
    {
        public Toggle Toggle;
        public Text Lable;

        public GameObject Unfinished;
        public GameObject Finished;
        public GameObject Good;
        public GameObject Excellent;

        private int _id;

        /// <summary>
        /// id is the 0-based index, so index 0 is labeled "1". Each call adds another listener to
        /// the toggle.
        /// </summary>
        public void Initialize(ref int id, ref Assets.Scripts.SniperCity.Level level)
        {
            _id = id;

            Toggle.interactable = level.Access;
            Lable.text = (_id + 1).ToString();

            SetStatus(level.Status);

            Toggle.onValueChanged.AddListener(ToggleHandler);   
        }

        /// <summary>
        /// Exactly one marker is active afterwards; an unlisted status falls back to Unfinished.
        /// </summary>
        private void SetStatus(LevelStatus status)
        {
            switch (status)
            {
                case LevelStatus.Finished: SetFinishedStatus(); break;

                case LevelStatus.Good: SetGoodStatus(); break;

                case LevelStatus.Excellent: SetExcellentStatus(); break;

                case LevelStatus.Unfinished:
                default: SetUnfinishedStatus(); break;
            }
        }
        private void SetExcellentStatus()
        {
            Unfinished.SetActive(false);
            Finished.SetActive(false);
            Good.SetActive(false);
            Excellent.SetActive(true);
        }
        private void SetGoodStatus()
        {
            Unfinished.SetActive(false);
            Finished.SetActive(false);
            Good.SetActive(true);
            Excellent.SetActive(false);
        }
        private void SetFinishedStatus()
        {
            Unfinished.SetActive(false);
            Finished.SetActive(true);
            Good.SetActive(false);
            Excellent.SetActive(false);
        }
        private void SetUnfinishedStatus()
        {
            Unfinished.SetActive(true);
            Finished.SetActive(false);
            Good.SetActive(false);
            Excellent.SetActive(false);
        }

        /// <summary>
        /// Only the switch-on event is reported, so in a ToggleGroup the deselected toggle stays
        /// silent and the newly selected one sets the level id.
        /// </summary>
        public void ToggleHandler(bool isOn)
        {
            if (isOn)
                MainController.GetInstance().SetLevelId(_id);
        }
    }
}

/*
 * Draws a blip on a UI radar for every RAIN AI enemy. Initialize must run first: it takes a
 * snapshot of the AIRig objects present and creates one child blip per enemy, paired by index, so
 * enemies created later are not shown. Detected then colors each blip and places it relative to
 * the player, rotated by the player's heading.
 */
using RAIN.Core;
using UnityEngine;
using UnityEngine.UI;

public class Radar : MonoBehaviour
{
    public Transform Player;
    public GameObject Blip;
    public float RadarRange = 100f;
    public float ZoomLevel = 2.5f;

    private Vector3 _directionToBlip = Vector3.zero;
    private Vector2 _currentBlipPosition = Vector2.zero;
    private float _radarSin;
    private float _radarCos;
    private float _distanceFromBlip;
    private AIRig[] _enemys;
    private UnityEngine.UI.Image[] _blips;

    public Radar()
    {
    }

    public void Initialize()
    {
        _enemys = FindObjectsOfType<AIRig>();
        _blips = new UnityEngine.UI.Image[_enemys.Length];
        for (int i = 0; i < _enemys.Length; i++)
        {
            GameObject obj = GameObject.Instantiate(Blip);
            obj.transform.SetParent(this.transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            _blips[i] = obj.GetComponent<UnityEngine.UI.Image>();
        }
    }

    public void Detected()
    {
        _radarSin = Mathf.Sin(Player.rotation.eulerAngles.y * Mathf.Deg2Rad);
        _radarCos = Mathf.Cos(Player.rotation.eulerAngles.y * Mathf.Deg2Rad);
        for (int i = 0; i < _enemys.Length; i++)
        {
            // Red if the enemy's memory holds a sniper item, otherwise blue. A dead enemy turns
            // gray whatever its other state.
            if (_enemys[i].AI.WorkingMemory.GetItem("sniper") != null)
            {
                _blips[i].color = Color.red;
            }
            else
            {
                _blips[i].color = Color.blue;
            }

            if (_enemys[i].AI.WorkingMemory.GetItem<bool>("dead") == true)
            {
                _blips[i].color = Color.gray;
            }
            _distanceFromBlip = Vector3.Distance(Player.position, _enemys[i].AI.Body.transform.position);
            _directionToBlip = _enemys[i].AI.Body.transform.position - Player.position;
            _directionToBlip.Normalize();
            // The offset is direction times distance times ZoomLevel. Beyond RadarRange it is
            // pinned at RadarRange, so far enemies sit on the rim, at most 250 units out with the
            // defaults.
            if (_distanceFromBlip <= RadarRange)
            {
                _currentBlipPosition = new Vector2((_directionToBlip * (_distanceFromBlip * ZoomLevel)).x, (_directionToBlip * (_distanceFromBlip * ZoomLevel)).z);
            }
            else
            {
                _currentBlipPosition = new Vector2((_directionToBlip * (RadarRange * ZoomLevel)).x, (_directionToBlip * (RadarRange * ZoomLevel)).z);
            }

            float tempX = _currentBlipPosition.x;
            float tempZ = _currentBlipPosition.y;

            // Rotates the offset by the player's yaw. Example: with yaw 90 and an enemy 10 units
            // along +x, the offset is (25,0) before rotating and (0,25) after, straight up on the
            // radar.
            _currentBlipPosition.x = (_radarCos * tempX) - (_radarSin * tempZ);
            _currentBlipPosition.y = (_radarSin * tempX) + (_radarCos * tempZ);
            _blips[i].rectTransform.anchoredPosition = _currentBlipPosition;
        }
    }

}

/*
 * On-screen stick that turns drags over its background image into a Position vector inside the
 * unit circle and moves the child stick image to match. It snaps back to zero on release, enable
 * or disable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public Vector2 Position
    {
        get { return _input; }
    }

    private Vector2 _input = Vector2.zero;
    private UnityEngine.UI.Image _background;
    private UnityEngine.UI.Image _stick;
    private Vector2 _position;
    private bool _isDrag;

    private void Awake()
    {
        _background = GetComponent<UnityEngine.UI.Image>();
        // Needs the stick Image as the first child. OnEnable uses it, which works because Awake
        // runs before OnEnable.
        _stick = transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();
    }

    void OnEnable()
    {
        _input = Vector2.zero;
        _stick.rectTransform.anchoredPosition = Vector2.zero;
    }

    void OnDisable()
    {
        _input = Vector2.zero;
        _stick.rectTransform.anchoredPosition = Vector2.zero;
    }

    public virtual void OnDrag(PointerEventData pointerEventData)
    {
        _isDrag = RectTransformUtility.ScreenPointToLocalPointInRectangle(_background.rectTransform, pointerEventData.position, pointerEventData.pressEventCamera, out _position);
        if (_isDrag)
        {
            _position.x = (_position.x / _background.rectTransform.sizeDelta.x);
            _position.y = (_position.y / _background.rectTransform.sizeDelta.y);
            _input = new Vector2(_position.x * 2, _position.y * 2);
            _input = (_input.magnitude > 1.0f) ? _input.normalized : _input;
            _stick.rectTransform.anchoredPosition = new Vector2(_input.x * (_background.rectTransform.sizeDelta.x / 3), _input.y * (_background.rectTransform.sizeDelta.y / 3));
        }
    }

    /// <summary>
    /// Left empty but needed, because the event system sends pointer-up only to an object that
    /// handles pointer-down.
    /// </summary>
    public virtual void OnPointerDown(PointerEventData pointerEventData)
    {
    }

    public virtual void OnPointerUp(PointerEventData pointerEventData)
    {
        _input = Vector2.zero;
        _stick.rectTransform.anchoredPosition = Vector2.zero;
    }

}

/*
 * Helpers for the start's scenes: UI objects named after the game's fields that hold them.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Ui
{
    /// <summary>A root that fills the screen; the start prints these as the UI.</summary>
    public static Transform Canvas(string name)
    {
        var canvas = new GameObject(name, typeof(RectTransform));
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        return canvas.transform;
    }

    public static GameObject Node(string name, Transform parent)
    {
        var node = new GameObject(name, typeof(RectTransform));
        node.transform.SetParent(parent, false);
        return node;
    }

    public static T Add<T>(string name, Transform parent) where T : Component
    {
        return Node(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Gives each empty UI field of the component (Button, Text, Image, Slider, Toggle, Dropdown,
    /// GameObject) a child object named after the field.
    /// </summary>
    public static T Fill<T>(T component, Transform parent = null) where T : Component
    {
        foreach (FieldInfo field in component.GetType().GetFields())
        {
            Type type = field.FieldType;
            if (field.GetValue(component) != null || !(typeof(Selectable).IsAssignableFrom(type) || typeof(Graphic).IsAssignableFrom(type) || type == typeof(GameObject)))
                continue;
            GameObject node = Node(field.Name, parent ?? component.transform);
            field.SetValue(component, type == typeof(GameObject) ? (object)node : node.AddComponent(type));
            if (type == typeof(GameObject)) node.AddComponent<Image>();
        }
        return component;
    }

    public static T Place<T>(T component, Vector2 anchor, float x, float y) where T : Component
    {
        var rect = (RectTransform)component.transform;
        rect.anchorMin = rect.anchorMax = anchor;
        rect.anchoredPosition = new Vector2(x, y);
        return component;
    }

    public static Slider Slider(Slider slider, float min, float max, float value, bool whole = false)
    {
        slider.wholeNumbers = whole;
        slider.minValue = min;
        slider.maxValue = max;
        slider.value = value;
        return slider;
    }

    public static T Prefab<T>(T component) where T : Component
    {
        Engine.MakePrefab(component.gameObject);
        return component;
    }

    /// <summary>The shared modal dialog: ModalDialog on the canvas, its panel hidden and brought to front.</summary>
    public static ModalDialog Dialog(Transform canvas)
    {
        var dialog = canvas.gameObject.AddComponent<ModalDialog>();
        dialog.modalDialogObject = Node("ModalDialog", canvas);
        dialog.modalDialogObject.AddComponent<BringToFront>();
        Fill(dialog, dialog.modalDialogObject.transform);
        dialog.btn1Text.transform.SetParent(dialog.btn1.transform);
        dialog.btn2Text.transform.SetParent(dialog.btn2.transform);
        dialog.btn3Text.transform.SetParent(dialog.btn3.transform);
        dialog.modalDialogObject.SetActive(false);
        return dialog;
    }

    public static AudioSource Audio(Component owner)
    {
        return owner.gameObject.AddComponent<AudioSource>();
    }
}

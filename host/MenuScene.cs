/*
 * The menu scene (build index 0), made from the game's classes as the game's scene holds them:
 * EntryPoint first, the five menu panels, level select, settings, gun store, modal dialog and
 * cameras.
 */
using Assets.Scripts.SniperCity;
using Assets.Scripts.SniperCity.Behaviour.UI;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Behaviour.UI.Panels;
using UnityEngine;
using UnityEngine.UI;

public static class MenuScene
{
    /// <summary>
    /// The five menu panels are built in the order of the Panel enum's first five values.
    /// </summary>
    public static void Build()
    {
        new GameObject("EntryPoint").AddComponent<EntryPoint>();
        // ScreenshotTakerPro rides on the main camera, so P and O also save screenshots in the
        // menu.
        var mainCamera = new GameObject("MainCamera", typeof(Camera), typeof(ScreenshotTakerPro));
        mainCamera.tag = "MainCamera";
        var uiCamera = new GameObject("UICamera", typeof(Camera), typeof(PixelDensityCamera));
        // Depth 1 orders the UI camera after cameras of lower depth.
        uiCamera.GetComponent<Camera>().depth = 1f;

        Transform canvas = Ui.Canvas("Canvas");
        Ui.Dialog(canvas);
        var manager = Ui.Add<MenuPanelsManager>("MenuPanelsManager", canvas);
        manager.FX = Ui.Audio(manager);
        manager.Tap = new AudioClip { name = "Tap" };

        var main = Ui.Fill(Ui.Add<MainPanel>("MainPanel", canvas));
        // The main panel and the pre-close panel each reset a different IAS banner group, Main and
        // BackScreen.
        main.gameObject.AddComponent<ReseterIAS>().Banner = Banner.Main;
        MoneyLabel(main.transform);

        var level = Ui.Fill(Ui.Add<LevelPanel>("LevelPanel", canvas));
        var levelBox = Ui.Add<LevelBox>("LevelBox", level.transform);
        levelBox.Group = levelBox.gameObject.AddComponent<ToggleGroup>();
        levelBox.Level = LevelItem();
        // Four containers are made; LevelBox decides which levels go into each.
        levelBox.Containers = new Container[4];
        for (int i = 0; i < levelBox.Containers.Length; i++)
            levelBox.Containers[i] = Ui.Add<Container>("Container", levelBox.transform);

        var settings = Ui.Fill(Ui.Add<SettingsPanel>("SettingsPanel", canvas));
        var options = Ui.Fill(Ui.Add<Options>("Options", settings.transform));
        // Sensitivity runs from 0.5 to 2 and starts at 1.25; as PlayerManager's factor, 1.25 turns
        // the sniper 56.25 degrees a second at full stick (45 × 1.25).
        Ui.Slider(options.Sensitivity, 0.5f, 2f, 1.25f).onValueChanged.AddListener(settings.OnSensitivityChange);
        // Options are added in Hand's order, Left then Right, so the chosen index matches the
        // enum.
        options.Handed.options.Add(new Dropdown.OptionData("Left"));
        options.Handed.options.Add(new Dropdown.OptionData("Right"));
        options.Handed.onValueChanged.AddListener(settings.OnHandedChange);

        var store = Ui.Fill(Ui.Add<StorePanel>("StorePanel", canvas));
        var showcase = Ui.Add<GunShowcase>("GunShowcase", store.transform);
        showcase.Content = Ui.Node("Content", showcase.transform).transform;
        Ui.Fill(showcase);
        // Prev and Next step the showcase directly, not through the store panel.
        Ui.Add<Button>("Prev", store.transform).onClick.AddListener(showcase.PrevItem);
        Ui.Add<Button>("Next", store.transform).onClick.AddListener(showcase.NextItem);
        MoneyLabel(store.transform);

        var preClose = Ui.Fill(Ui.Add<PreClosePanel>("PreClosePanel", canvas));
        preClose.gameObject.AddComponent<ReseterIAS>().Banner = Banner.BackScreen;
    }

    private static void MoneyLabel(Transform panel)
    {
        var label = Ui.Add<Text>("Money", panel);
        // global:: reaches the top-level Money type, which gets the label's Text as Count.
        label.gameObject.AddComponent<global::Money>().Count = label;
    }

    /// <summary>The level select's item: a toggle with its number and four status marks.</summary>
    private static GameObject LevelItem()
    {
        // Built with no parent, made a prefab and handed to LevelBox as Level.
        var toggle = Ui.Prefab(Ui.Add<Toggle>("Level", null));
        var item = toggle.gameObject.AddComponent<Assets.Scripts.SniperCity.Behaviour.UI.Level>();
        item.Toggle = toggle;
        Ui.Fill(item);
        return toggle.gameObject;
    }
}

/*
 * The City scene (build index 1), made from the game's classes as the game's scene holds them: the
 * sniper with its camera, the five guns, the 30 levels' starts and guards, the seven game panels,
 * the modal dialog and, last, GameManager, which sets the level up.
 * Level 1: the first guard's body lies in the crosshair at the start; the second guard, out of the
 * guards' sight, holds its head at eye height 11.25 degrees to the right (the README's turn).
 */
using Assets.Scripts.SniperCity.Behaviour.Managers;
using Assets.Scripts.SniperCity.Behaviour.UI;
using Assets.Scripts.SniperCity.Behaviour.UI.Managers;
using Assets.Scripts.SniperCity.Behaviour.UI.Panels;
using Assets.Scripts.SniperCity.Behaviour.Weapons;
using Assets.Scripts.SniperCity.Behaviour.Weapons.Base;
using UnityEngine;
using UnityEngine.UI;

public static class CityScene
{
    /// <summary>
    /// The sniper is built first because the panels' radar is handed its transform and the weapon
    /// Position must hang under its eye camera.
    /// </summary>
    public static void Build()
    {
        var sniper = new GameObject("Sniper");
        var player = sniper.AddComponent<PlayerManager>();
        Guard.CreateSniperEntity(sniper);
        var eye = new GameObject("MainCamera", typeof(Camera));
        eye.tag = "MainCamera";
        eye.transform.SetParent(sniper.transform);
        // The eye sits 1.2 above the sniper's feet; level 1's second guard is lowered 0.75, so its
        // head at 1.95 on the guard meets this height.
        eye.transform.localPosition = new Vector3(0f, 1.2f, 0f);

        var weapons = new GameObject("WeaponsManager").AddComponent<WeaponsManager>();
        weapons.ParentWeapons = new GameObject("Weapons").transform;
        weapons.Position = new GameObject("Position").transform;
        // With worldPositionStays false, Position sits at the eye's own origin and moves and turns
        // with the camera.
        weapons.Position.SetParent(eye.transform, false);
        weapons.ShowLayer = "Weapon";
        weapons.HideLayer = "Hidden";
        // With Enemy registered as layer 8, this mask is 256, the layer of the guards' body and
        // head colliders.
        weapons.LayerToHit = 1 << LayerMask.NameToLayer("Enemy");
        weapons.Blood = new GameObject("Blood").AddComponent<ParticleSystem>();
        // After the manager come cage, ammo, damage, bolt and reload speed, whether the animator
        // gets a Reload parameter, then the multiplicity values; only Barrett and Cheytac get a
        // fourth value, 4.
        weapons.Weapons = new Weapon[]
        {
            Gun<M24>(weapons, 5, 10, 50f, 1.5f, 1f, false, 30, 15, 8),
            Gun<AWP>(weapons, 5, 15, 60f, 1.5f, 1f, true, 30, 15, 8),
            Gun<Bor>(weapons, 5, 15, 70f, 1.5f, 1f, false, 30, 15, 8),
            Gun<Barrett>(weapons, 10, 20, 80f, 2f, 1f, true, 30, 15, 8, 4),
            Gun<Cheytac>(weapons, 7, 21, 100f, 1.5f, 1f, true, 30, 15, 8, 4)
        };
        weapons.HeadshotHandler = new GameObject("HeadshotHandler").AddComponent<HeadshotHandler>();
        weapons.HeadshotHandler.Bullet = new GameObject("Bullet").transform;
        var bulletCamera = new GameObject("BulletCamera", typeof(Camera));
        // Starts disabled; during a headshot, HeadshotHandler drives it through CameraPresent.
        bulletCamera.GetComponent<Camera>().enabled = false;
        weapons.HeadshotHandler.PresentCamera = bulletCamera.AddComponent<CameraPresent>();

        var levels = new GameObject("LevelManager").AddComponent<LevelManager>();
        // One guard prefab serves every spawner of every level.
        levels.Levels = Levels(Guard.CreatePrefab());

        var panels = Panels(sniper.transform);
        // GameManager receives the sniper, weapons, panels and levels by field; nothing built here
        // refers back to it.
        var game = new GameObject("GameManager").AddComponent<GameManager>();
        game.PlayerManager = player;
        game.WeaponsManager = weapons;
        game.GamePanelsManager = panels;
        game.LevelManager = levels;
    }

    /// <summary>
    /// Each gun gets its own child camera, animator and audio; T picks the weapon class, and beyond
    /// that the guns differ only in these arguments.
    /// </summary>
    private static Weapon Gun<T>(WeaponsManager manager, int cage, int ammo, float damage, float bolt, float reload, bool reloads, params int[] multiplicity) where T : Weapon
    {
        var gun = new GameObject(typeof(T).Name).AddComponent<T>();
        gun.transform.SetParent(manager.ParentWeapons);
        var camera = new GameObject("WeaponCamera").AddComponent<Camera>();
        camera.transform.SetParent(gun.transform, false);
        // Depth 1 orders this camera after lower-depth ones, and its mask (1 << 9 for Weapon)
        // limits it to the weapon layer.
        camera.depth = 1f;
        camera.cullingMask = 1 << LayerMask.NameToLayer(manager.ShowLayer);
        gun.WeaponCamera = camera;
        gun.Cage = cage;
        gun.Ammo = ammo;
        gun.Damage = damage;
        gun.BoltSpeed = bolt;
        gun.ReloadSpeed = reload;
        gun.Multiplicity = multiplicity;
        gun.Anim = gun.gameObject.AddComponent<Animator>();
        // Only guns built with reloads true (AWP, Barrett and Cheytac) get the Reload parameter.
        gun.Anim.parameters = reloads
            ? new[] { Parameter("Shoot"), Parameter("Bolt"), Parameter("Reload") }
            : new[] { Parameter("Shoot"), Parameter("Bolt") };
        gun.AudioSource = Ui.Audio(gun);
        gun.ShootAudio = new AudioClip { name = "Shoot" };
        gun.BoltAudio = new AudioClip { name = "Bolt" };
        gun.ReloadAudio = new AudioClip { name = "Reload" };
        gun.ZoomInAudio = new AudioClip { name = "ZoomIn" };
        gun.ZoomOutAudio = new AudioClip { name = "ZoomOut" };
        return gun;
    }

    private static AnimatorControllerParameter Parameter(string name)
    {
        return new AnimatorControllerParameter { name = name };
    }

    /// <summary>
    /// 30 levels, all started at the origin looking north; level n holds 2 + (n-1)/3 guards. From
    /// level 2 on they stand in a file straight ahead, just beyond the guards' sight.
    /// </summary>
    private static LevelSpawner[] Levels(GameObject guard)
    {
        var levels = new LevelSpawner[30];
        for (int n = 0; n < levels.Length; n++)
        {
            // n is zero-based, so with integer division n / 3 gives levels 1 to 3 two guards each,
            // level 4 three and level 30 eleven.
            levels[n] = new LevelSpawner { Sniper = new GameObject("Start " + (n + 1)).transform, Spawners = new Spawner[2 + n / 3] };
            for (int k = 0; k < levels[n].Spawners.Length; k++)
            {
                // Level 1's first guard stands 50 ahead and its second 70 away, turned 11.25
                // degrees and 0.75 lower; from level 2 on, guard k stands at 60 + n + 4k, so level
                // 2 uses 61 and 65 and level 30's last guard is at 129.
                Vector3 at = n == 0 && k == 0 ? new Vector3(0f, 0f, 50f)
                    : n == 0 ? Quaternion.Euler(0f, 11.25f, 0f) * new Vector3(0f, 0f, 70f) + new Vector3(0f, -0.75f, 0f)
                    : new Vector3(0f, 0f, 60f + n + 4f * k);
                var route = new GameObject("Route " + (n + 1) + "." + (k + 1));
                // The route object carries the guard's point.
                route.transform.position = at;
                levels[n].Spawners[k] = new Spawner { WaypointRoute = route, AI = guard };
            }
        }
        return levels;
    }

    /// <summary>
    /// The returned manager is what GameManager gets; the game panels are its siblings under the
    /// same canvas.
    /// </summary>
    private static GamePanelsManager Panels(Transform sniper)
    {
        Transform canvas = Ui.Canvas("Canvas");
        Ui.Dialog(canvas);
        var manager = Ui.Add<GamePanelsManager>("GamePanelsManager", canvas);
        manager.FX = Ui.Audio(manager);
        manager.Tap = new AudioClip { name = "Tap" };

        var game = Ui.Add<GamePanel>("GamePanel", canvas);
        game.Radar = Ui.Add<Radar>("Radar", game.transform);
        game.Radar.Player = sniper;
        // The blip is built with no parent and made a prefab before the radar gets it.
        game.Radar.Blip = Ui.Prefab(Ui.Add<Image>("Blip", null)).gameObject;
        game.Joystick = Ui.Place(Ui.Add<Joystick>("Joystick", game.transform), Vector2.zero, 250f, 250f);
        game.Joystick.gameObject.AddComponent<Image>().rectTransform.sizeDelta = new Vector2(200f, 200f);
        Ui.Add<Image>("Stick", game.Joystick.transform);
        game.Scope = Ui.Add<Scope>("Scope", game.transform);
        // The scope's Zoom slider spans 0 to 2 and starts at 0; the scope itself starts hidden.
        Ui.Place(Ui.Slider(Ui.Fill(game.Scope).Zoom, 0f, 2f, 0f, true), new Vector2(0.5f, 0.5f), 800f, 0f);
        game.Scope.gameObject.SetActive(false);
        Ui.Fill(game);
        // Health runs from 0 to 100 and starts full; PlayerManager.SetDamage writes the health
        // into the slider it is given, never below 0.
        Ui.Slider(game.Health, 0f, 100f, 100f);
        Ui.Place(game.Fire, Vector2.right, -250f, 250f);
        // Aim sits 200 above Fire, both at the same -250 offset from the right anchor.
        Ui.Place(game.Aim, Vector2.right, -250f, 450f);

        Ui.Fill(Ui.Add<PausePanel>("PausePanel", canvas));
        var win = Ui.Add<WinPanel>("WinPanel", canvas);
        win.Stars = Ui.Fill(Ui.Add<Stars>("Stars", win.transform));
        Ui.Fill(win);
        Ui.Fill(Ui.Add<LosePanel>("LosePanel", canvas));
        Ui.Fill(Ui.Add<OutOfAmmoPanel>("OutOfAmmoPanel", canvas));
        var complete = Ui.Add<CompletePanel>("CompletePanel", canvas);
        complete.Stars = Ui.Fill(Ui.Add<Stars>("Stars", complete.transform));
        Ui.Fill(complete);
        var select = Ui.Add<SelectWeaponPanel>("SelectWeaponPanel", canvas);
        // Like Blip, WeaponItem is built parentless and made a prefab.
        select.WeaponItem = Ui.Fill(Ui.Prefab(Ui.Add<WeaponItem>("WeaponItem", null))).gameObject;
        select.Container = Ui.Add<Container>("Container", select.transform);
        Ui.Fill(select);
        return manager;
    }
}

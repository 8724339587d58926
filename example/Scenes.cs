/*
 * Builds the load scene and the game scene in code and registers them as scenes 0 and 1. Each
 * builder makes an inactive root and adds controllers. It sets their private serialized fields by
 * reflection through Set, Get and FieldOf. Fill then gives each remaining empty component field a
 * child object of its own. SetLists adds the entries that Fill cannot infer. Only after that is
 * the root activated. Vehicle accessories come from the PlayFab TitleData.json seed, which is read
 * once and cached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The two scenes, built as a scene file would load them: under an inactive root whose fields are
/// all set before it is activated (and so before any Awake).
/// </summary>
public static class Scenes
{
    /// <summary>
    /// DeclaredOnly limits each lookup to a single class level, so FieldOf and Fill climb BaseType
    /// themselves. That climb also reaches private fields of base classes, which GetFields on a
    /// derived type would not return.
    /// </summary>
    const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static void Register()
    {
        // Host.Start loads scene 0, so the load screen is what appears first.
        Engine.RegisterScene(0, BuildLoadScene);
        Engine.RegisterScene(1, BuildGameScene);
    }

    static void BuildLoadScene()
    {
        GameObject root = Root("LoadScreen");
        LoadScreenController loadScreen = root.AddComponent<LoadScreenController>();
        GameObject privacyPanel = Child(root.transform, "privacyPanel");
        Set(loadScreen, "privacyPanel", privacyPanel);
        Set(loadScreen, "linkButton", NewButton(privacyPanel.transform, "linkButton"));
        Set(loadScreen, "acceptButton", NewButton(privacyPanel.transform, "acceptButton"));
        // Fill runs after the hand-set fields because it skips any field already holding an
        // object. That way privacyPanel and its two buttons stay where they were placed.
        Fill(loadScreen);
        // SetLists searches the finished hierarchy with GetComponentsInChildren, so it must follow
        // Fill, which creates the controllers it looks for.
        SetLists(root);
        root.SetActive(true);
    }

    static void BuildGameScene()
    {
        // Prefabs is never activated here. The rivals and explosions parked under it stay off
        // screen and don't run, but GetComponentsInChildren(true) in NewArena still finds them.
        GameObject prefabs = Root("Prefabs");
        GameObject root = Root("Game");
        GameController gameController = root.AddComponent<GameController>();

        ViewController view = Add<ViewController>(root.transform, "View");
        // For the public fields of ViewController, one child is made per field. It is named after
        // the field's type without "Controller" (LevelScreenController gives LevelScreen) and
        // carries that type.
        foreach (FieldInfo field in typeof(ViewController).GetFields())
        {
            Component screen = Child(view.transform, field.FieldType.Name.Replace("Controller", "")).AddComponent(field.FieldType);
            field.SetValue(view, screen);
            if (screen is LevelScreenController)
            {
                // NestHUD runs before Fill so the HUD fields already hold objects inside their
                // panels. Fill then leaves them alone instead of creating direct children.
                NestHUD(screen);
            }
            Fill(screen);
        }
        Add<TouchPanelController>(view.transform, "TouchPanel");
        gameController.viewController = view;

        LevelController level = Add<LevelController>(root.transform, "Level");
        level.viewController = view;
        level.vehicleController = level.gameObject.AddComponent<VehicleController>();
        level.vehiclesController = Add<VehiclesController>(level.transform, "Vehicles");
        // Enum.GetValues returns values sorted by value, so the vehicles list follows VehicleID
        // order.
        Set(level.vehiclesController, "vehicles", Enum.GetValues(typeof(VehicleID)).Cast<VehicleID>().Select(id => NewVehicle(level.vehiclesController.transform, id, prefabs)).ToList());
        // Stages are kept in the order Garage, House, Arena. Fill afterwards only adds what these
        // builders left empty.
        level.stageControllers = new List<StageController> { Add<StageController>(level.transform, "Garage"), NewHouse(level.transform), NewArena(level.transform, prefabs) };
        level.stageControllers.ForEach(stage => Fill(stage));
        level.skidmarksController = Add<RCC_Skidmarks>(level.transform, "Skidmarks");
        gameController.levelController = level;

        CameraController cameraController = Add<CameraController>(root.transform, "CameraRig");
        Child(cameraController.transform, "Camera").AddComponent<Camera>().transform.localPosition = new Vector3(0f, 0f, -5f);

        AudioSystem audioSystem = Add<AudioSystem>(root.transform, "AudioSystem");
        // AudioSystem.PlayAudioClip finds clips by these names. A name that is missing here leaves
        // the source with a null clip.
        Set(audioSystem, "audioClips", new List<AudioClip> {
            Clip("Menus", 60f), Clip("House", 60f), Clip("Arena", 60f), Clip("ArenaWin", 3f), Clip("GameOver", 3f),
            Clip("Countdown", 0.5f), Clip("OnWeaponPlay", 0.5f), Clip("OnCannonballCollision", 0.5f) });

        SetLists(root);
        root.SetActive(true);
    }

    /// <summary>
    /// A player's vehicle (index = VehicleID) and, on the inactive prefabs root, the same vehicle
    /// as a rival. Accessory objects are named by the seed's accessory ids; the CannonBall one
    /// carries the cannon.
    /// </summary>
    static GameObject NewVehicle(Transform parent, VehicleID id, GameObject prefabs)
    {
        GameObject vehicle = Child(parent, id.ToString());
        vehicle.layer = (int)Layer.Player;
        vehicle.AddComponent<Rigidbody>();
        vehicle.AddComponent<BoxCollider>();
        vehicle.AddComponent<RCC_CarControllerV3>();
        // Only the Chopper gets ChopperVehicleController, whose SetPitch override tilts the nose.
        // The other vehicles use RCCVehicleController.
        vehicle.AddComponent(id == VehicleID.Chopper ? typeof(ChopperVehicleController) : typeof(RCCVehicleController));
        vehicle.AddComponent<VehicleCollisionBehaviour>();
        VehicleCustomizationController customization = vehicle.AddComponent<VehicleCustomizationController>();
        GameObject chassis = Child(vehicle.transform, "chassis");
        chassis.AddComponent<MeshRenderer>();
        Set(customization, "chassis", chassis);
        // Creates one 1x1 texture per SkinID name, named with the vehicle id followed by the skin
        // name.
        Set(customization, "textures", Enum.GetNames(typeof(SkinID)).Select(skin => (Texture)new Texture2D(1, 1) { name = id + skin }).ToList());

        var accessories = new List<GameObject>();
        // A seed item belongs to this vehicle when Tags[0] equals the vehicle id's name. Tags[3]
        // is read as its accessory type, so a matching item needs at least four tags.
        foreach (JObject item in Accessories().Where(item => (string)item["Tags"][0] == id.ToString()))
        {
            GameObject accessory = Child(vehicle.transform, (string)item["ItemId"]);
            if ((string)item["Tags"][3] == AccessoryType.CannonBall.ToString())
            {
                GameObject cannonball = Child(accessory.transform, "Cannonball");
                cannonball.AddComponent<Rigidbody>();
                cannonball.AddComponent<SphereCollider>();
                VehicleCannonballController cannonballController = cannonball.AddComponent<VehicleCannonballController>();
                Set(cannonballController, "explosionPSPrefab", Child(prefabs.transform, "Explosion").AddComponent<ParticleSystem>().gameObject);
                // The weapon's Awake calls cannonballController.Init, so this field must be set
                // before the Game root is activated. Building under the inactive root ensures
                // that.
                Set(accessory.AddComponent<CannonVehicleWeaponController>(), "cannonballController", cannonballController);
            }
            accessories.Add(accessory);
        }
        Set(customization, "accessories", accessories);

        // The rival shares the vehicle's name but sits under Prefabs, so Host paths keep the two
        // apart.
        GameObject rival = Child(prefabs.transform, id.ToString());
        rival.AddComponent<Rigidbody>();
        rival.AddComponent<BoxCollider>();
        rival.AddComponent<RCC_CarControllerV3>();
        rival.AddComponent<RCC_AICarController>();
        rival.AddComponent<AIVehicleCollisionBehaviour>();
        return vehicle;
    }

    static HouseController NewHouse(Transform parent)
    {
        HouseController house = Add<HouseController>(parent, "House");
        house.collectableItemsController = house.gameObject.AddComponent<CollectableItemsController>();
        var items = new List<CollectableItemController>();
        // tags and names are parallel arrays: tags[i] is the Unity tag and names[i] the object
        // name. Both need the same length and order.
        string[] tags = { "TwentyFiveCoins", "FiftyCoins", "HundredCoins", "FiveHundredCoins", "Battery" };
        string[] names = { "Coin25", "Coin50", "Coin100", "Coin500", "Battery" };
        for (int i = 0; i < tags.Length; i++)
        {
            GameObject item = Trigger(house.transform, names[i], tags[i]);
            // Items sit 10 units apart along z: Coin25 at z 10, Coin50 at 20, up to Battery at 50.
            item.transform.localPosition = new Vector3(0f, 0.5f, 10f * (i + 1));
            item.AddComponent<MeshRenderer>();
            item.AddComponent<AudioSourceController>().GetComponent<AudioSource>().clip = Clip("Coin", 0.3f);
            items.Add(item.AddComponent<CollectableItemController>());
        }
        Set(house.collectableItemsController, "collectableItemsControllers", items);
        return house;
    }

    static ArenaController NewArena(Transform parent, GameObject prefabs)
    {
        ArenaController arena = Add<ArenaController>(parent, "Arena");
        arena.aiVehiclesController = Add<AIVehiclesController>(arena.transform, "Rivals");
        // The rival prefabs are every AIVehicleCollisionBehaviour under Prefabs, inactive ones
        // included. That gives one rival per VehicleID.
        Set(arena.aiVehiclesController, "vehiclesPrefabs", prefabs.GetComponentsInChildren<AIVehicleCollisionBehaviour>(true).Select(rival => rival.gameObject).ToList());
        // The i-th AISpawnPoint name is placed 15 units out, rotated 72·i degrees about y. One
        // lands at (0, 0, 15), Two 72° further round. Five names close the circle at 360°, and
        // each point faces the centre.
        Set(arena.aiVehiclesController, "aiSpawnPoints", Enum.GetNames(typeof(AISpawnPoint)).Select((name, i) => Point(arena.transform, "Spawn" + name, Quaternion.Euler(0f, 72f * i, 0f) * new Vector3(0f, 0f, 15f))).ToList());
        arena.cameraPoints = new List<Transform> { Point(arena.transform, "CameraStart", new Vector3(0f, 8f, -20f)), Point(arena.transform, "CameraHigh", new Vector3(0f, 40f, -40f)), Point(arena.transform, "CameraSide", new Vector3(40f, 20f, 0f)) };
        // Trigger gives the DeadZone the DeadZone tag, the Collectable layer and a trigger box.
        // The box sits 10 units below the arena.
        Trigger(arena.transform, "DeadZone", TagType.DeadZone.ToString()).transform.localPosition = new Vector3(0f, -10f, 0f);
        return arena;
    }

    /// <summary>
    /// The level screen shows or hides each value through its parent, so each value sits in a
    /// panel of its own (energyPanel, boostPanel, coinsPanel, rivalsPanel, overspeedPanel).
    /// </summary>
    static void NestHUD(Component levelScreen)
    {
        foreach (string field in new[] { "energyValueImage", "boostValueImage", "coinsValueText", "rivalsValueText", "overspeedText" })
        {
            // The Replace order matters. "coinsValueText" loses "ValueText" and becomes
            // "coinsPanel", and "overspeedText" loses "Text" and becomes "overspeedPanel".
            // Replacing "Text" first would leave "coinsValue".
            GameObject panel = Child(levelScreen.transform, field.Replace("ValueImage", "").Replace("ValueText", "").Replace("Text", "") + "Panel");
            // The component added is the field's declared type, read through FieldOf.
            Set(levelScreen, field, Child(panel.transform, field).AddComponent(FieldOf(levelScreen, field).FieldType));
        }
        // overspeedPanel is pointed at the very panel built for overspeedText, so both fields
        // share one object.
        Set(levelScreen, "overspeedPanel", Get<Text>(levelScreen, "overspeedText").transform.parent.gameObject);
    }

    /// <summary>
    /// What a scene file would hold beyond plain fields: loading icons, one toggle button per
    /// option, the rate-us buttons inside their step's panel and the list templates' parts.
    /// </summary>
    static void SetLists(GameObject root)
    {
        foreach (LoadingPanelController loadingPanel in root.GetComponentsInChildren<LoadingPanelController>(true))
        {
            // Each loading panel gets four icons, icon1 to icon4, all starting hidden.
            List<Image> icons = Enumerable.Range(1, 4).Select(i => Child(loadingPanel.transform, "icon" + i).AddComponent<Image>()).ToList();
            icons.ForEach(icon => icon.gameObject.SetActive(false));
            Set(loadingPanel, "icons", icons);
        }
        foreach (ToggleGroupController toggleGroup in root.GetComponentsInChildren<ToggleGroupController>(true))
        {
            string name = toggleGroup.name;
            // The option type is chosen by name prefix: skins gives SkinID, cameraMode gives
            // CameraMode and quality gives QualityLevel. Any other name falls back to AudioMode.
            Type options = name.StartsWith("skins") ? typeof(SkinID) : name.StartsWith("cameraMode") ? typeof(CameraMode) : name.StartsWith("quality") ? typeof(QualityLevel) : typeof(AudioMode);
            // An inputMode group overrides that choice with exactly two buttons, Joystick then
            // Tilt.
            string[] names = name.StartsWith("inputMode") ? new[] { InputMode.Joystick.ToString(), InputMode.Tilt.ToString() } : Enum.GetNames(options);
            Set(toggleGroup, "buttons", names.Select(option => NewButton(toggleGroup.transform, option)).ToList());
        }
        foreach (RateUsPanelController rateUs in root.GetComponentsInChildren<RateUsPanelController>(true))
        {
            foreach (string step in new[] { "like", "why" })
            {
                Transform panel = Get<BaseMonoBehaviour>(rateUs, step + "Panel").transform;
                // SetParent with false keeps local placement. Moving the yes/no buttons into their
                // step panel makes them hide and show with it.
                Get<Button>(rateUs, step + "YesButton").transform.SetParent(panel, false);
                Get<Button>(rateUs, step + "NoButton").transform.SetParent(panel, false);
            }
        }
        foreach (IAPMarketScreenController market in root.GetComponentsInChildren<IAPMarketScreenController>(true))
        {
            // IAPMarketScreenController labels each clone with GetComponentInChildren<Text>, which
            // also searches the clone itself. That lets this Text on the template be found.
            Get<Button>(market, "iapItemButton").gameObject.AddComponent<Text>();
        }
        foreach (MoreGamesTitlesPanelController titles in root.GetComponentsInChildren<MoreGamesTitlesPanelController>(true))
        {
            Get<Button>(titles, "moreGamesButton").gameObject.AddComponent<RawImage>();
        }
    }

    /// <summary>
    /// For each empty Component or GameObject field that the inspector would show (public or
    /// [SerializeField], not a prefab), a child named after the field (less "Controller") with
    /// that component, filled the same way; a field named ...Text of another type also gets a Text.
    /// </summary>
    static void Fill(Component component, int depth = 0)
    {
        // The loop climbs base types only while they belong to the game's assembly, so Unity's own
        // classes are never filled. depth stops the recursion after five nested levels.
        for (Type type = component.GetType(); depth < 5 && type.Assembly == typeof(GameController).Assembly; type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(FIELDS))
            {
                Type fieldType = field.FieldType;
                // Skipped fields are: ones neither public nor [SerializeField]; names ending in
                // Prefab; fields already holding an object; and types that are neither GameObject
                // nor a concrete Component.
                if (!(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.Name.EndsWith("Prefab") || (field.GetValue(component) as UnityEngine.Object) != null
                    || (fieldType != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(fieldType) || fieldType.IsAbstract)))
                {
                    continue;
                }
                // The child is named after the field without "Controller", so cannonballController
                // becomes "cannonball".
                GameObject child = Child(component.transform, field.Name.Replace("Controller", ""));
                if (fieldType == typeof(GameObject))
                {
                    field.SetValue(component, child);
                }
                else if (typeof(Transform).IsAssignableFrom(fieldType))
                {
                    field.SetValue(component, child.transform);
                }
                else if (fieldType == typeof(Button))
                {
                    // NewButton also adds an Image as targetGraphic. Host compares that Image's
                    // colour to decide whether a button is shown as selected.
                    field.SetValue(component, NewButton(child));
                }
                else
                {
                    if (field.Name.EndsWith("Text") && fieldType != typeof(Text))
                    {
                        child.AddComponent<Text>();
                    }
                    Component value = child.AddComponent(fieldType);
                    field.SetValue(component, value);
                    // The new component is filled too, one level deeper, so nested controllers get
                    // their own children.
                    Fill(value, depth + 1);
                }
            }
        }
    }

    /// <summary>
    /// This holds the cache of accessory items; it is null until Accessories first runs.
    /// </summary>
    static List<JObject> accessories;

    static List<JObject> Accessories()
    {
        if (accessories == null)
        {
            // The seed file is read from a PlayFab folder beside the running program. A missing or
            // malformed file throws here, on the first vehicle built.
            JObject seed = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PlayFab", "TitleData.json")));
            // Every JSON object anywhere in the seed whose ItemClass is the Accessory name is
            // taken. Items sharing an ItemId keep the first in document order.
            accessories = seed.Descendants().OfType<JObject>().Where(item => (string)item["ItemClass"] == ItemType.Accessory.ToString())
                .GroupBy(item => (string)item["ItemId"]).Select(group => group.First()).ToList();
        }
        return accessories;
    }

    static GameObject Root(string name)
    {
        var root = new GameObject(name);
        // Each child added later is inactive in the hierarchy until this root is switched on.
        root.SetActive(false);
        return root;
    }

    static GameObject Child(Transform parent, string name)
    {
        var child = new GameObject(name);
        // With worldPositionStays false, the child keeps its default local transform under the
        // parent.
        child.transform.SetParent(parent, false);
        return child;
    }

    static T Add<T>(Transform parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    static Button NewButton(Transform parent, string name)
    {
        return NewButton(Child(parent, name));
    }

    static Button NewButton(GameObject child)
    {
        Button button = child.AddComponent<Button>();
        button.targetGraphic = child.AddComponent<Image>();
        return button;
    }

    static GameObject Trigger(Transform parent, string name, string tag)
    {
        GameObject trigger = Child(parent, name);
        trigger.layer = (int)CollectableMask.Collectable;
        trigger.tag = tag;
        trigger.AddComponent<BoxCollider>().isTrigger = true;
        return trigger;
    }

    /// <summary>A point at the position that faces its parent's centre (the arena's shots and rivals).</summary>
    static Transform Point(Transform parent, string name, Vector3 position)
    {
        Transform point = Child(parent, name).transform;
        point.localPosition = position;
        // LookAt turns the point's forward axis toward the parent's position.
        point.LookAt(parent);
        return point;
    }

    static AudioClip Clip(string name, float length)
    {
        return AudioClip.Create(name, length);
    }

    static void Set(object target, string name, object value)
    {
        FieldOf(target, name).SetValue(target, value);
    }

    static T Get<T>(object target, string name)
    {
        return (T)FieldOf(target, name).GetValue(target);
    }

    /// <summary>
    /// Because FIELDS is DeclaredOnly, this walks from the runtime type up through its bases, and
    /// the most derived match wins. If no class has the field, MissingFieldException names the
    /// runtime type.
    /// </summary>
    static FieldInfo FieldOf(object target, string name)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, FIELDS);
            if (field != null)
            {
                return field;
            }
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }
}

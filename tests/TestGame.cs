using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Firebase.Messaging;
using GoogleMobileAds.Api;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the example host runs it, on a clean engine and backend: every static that would
/// carry over from the previous test is cleared. Paths not starting with "Game/" or "LoadScreen"
/// are under Game/View/.
/// </summary>
public static class TestGame
{
    const BindingFlags ALL = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

    public static string Folder;

    /// <summary>A clean start; keepFolder keeps the save folder, as a returning player's phone does.</summary>
    public static void Reset(bool keepFolder = false)
    {
        Engine.Reset();
        PlayFabClientAPI.ForgetAllCredentials();
        if (!keepFolder && Folder != null && Directory.Exists(Folder))
        {
            Directory.Delete(Folder, true);
        }
        Folder = keepFolder ? Folder : Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = Folder;
        Config.settingsData = null;
        Config.testLevelData = null;
        OverspeedCoinsSystem.value = 0f;
        MobileAds.FailLoads = false;
        UnityEngine.Purchasing.Store.Pays = false;
        Firebase.Analytics.FirebaseAnalytics.LoggedEvents.Clear();
        Zero(typeof(SingletonScriptableObject<Config>), null, "instance");
        Zero(typeof(BoostRegenerationSystem), null, "regenerationTime");
        Zero(typeof(FirebaseMessaging), null, "tokenReceived", "MessageReceived");
        Zero(typeof(Ad), RewardBasedVideoAd.Instance, "OnAdLoaded", "OnAdFailedToLoad", "OnAdClosed", "loaded");
        Zero(typeof(RewardBasedVideoAd), RewardBasedVideoAd.Instance, "OnAdRewarded");
        FieldInfo frame = typeof(Engine).GetField("Frame", ALL);
        frame.SetValue(null, Delegate.Combine(((Delegate)frame.GetValue(null))?.GetInvocationList().Where(d => d.Method.IsStatic).ToArray() ?? new Delegate[0]));
    }

    static void Zero(Type type, object target, params string[] names)
    {
        foreach (string name in names)
        {
            FieldInfo field = type.GetField(name, ALL);
            field.SetValue(target, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        }
    }

    /// <summary>Loads scene 0, accepts the privacy panel if it shows, and runs until the title.</summary>
    public static string Launch()
    {
        string log = Host.Start(Folder) + Run("wait 1.1");
        if (Shows("LoadScreen/privacyPanel"))
        {
            log += Click("LoadScreen/privacyPanel/acceptButton");
        }
        return log + WaitFor("TitleScreen");
    }

    /// <summary>A new player on the title.</summary>
    public static string Title()
    {
        Reset();
        return Launch();
    }

    /// <summary>The same player launching again.</summary>
    public static string Relaunch()
    {
        Reset(true);
        return Launch();
    }

    public static string Run(params string[] commands)
    {
        return string.Concat(commands.Select(Host.Run));
    }

    public static string Click(string path)
    {
        return Host.Run("click " + Full(path));
    }

    /// <summary>Steps a tenth of a second at a time until the object is active (at most the given seconds).</summary>
    public static string WaitFor(string path, float seconds = 40f)
    {
        string log = "";
        for (float t = 0f; t < seconds && !Shows(path); t += 0.1f)
        {
            log += Host.Run("wait 0.1");
        }
        return log;
    }

    public static bool Shows(string path)
    {
        try
        {
            return Host.Find(Full(path)).activeInHierarchy;
        }
        catch (ArgumentException)
        {
            return false;
        }
    }

    public static string Text(string path)
    {
        return Host.Find(Full(path)).GetComponent<Text>().text;
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>The state a state machine (GameController, LevelController, CameraController) is in.</summary>
    public static State Current<T>() where T : StateMachine
    {
        return (State)typeof(StateMachine).GetField("currentState", ALL).GetValue(Find<T>());
    }

    /// <summary>The logged-in player as the backend holds it (user data, inventory, currencies).</summary>
    public static GetPlayerCombinedInfoResultPayload Backend()
    {
        GetPlayerCombinedInfoResultPayload payload = null;
        PlayFabClientAPI.GetPlayerCombinedInfo(new GetPlayerCombinedInfoRequest { InfoRequestParameters = new GetPlayerCombinedInfoRequestParams { GetUserData = true, GetUserInventory = true, GetUserVirtualCurrency = true } },
            result => payload = result.InfoResultPayload, error => throw new InvalidOperationException(error.ErrorMessage));
        return payload;
    }

    public static int BackendCoins()
    {
        return Backend().UserVirtualCurrency["CO"];
    }

    /// <summary>The value a settled promise resolved with; throws its rejection; fails if it never settled.</summary>
    public static T Value<T>(RSG.IPromise<T> promise)
    {
        T value = default(T);
        Exception error = null;
        bool settled = false;
        promise.Then(v => { value = v; settled = true; }).Catch(e => { error = e; settled = true; });
        if (error != null)
        {
            throw error;
        }
        Assert.True(settled, "promise never settled");
        return value;
    }

    /// <summary>The exception a promise was rejected with (null when it resolved or never settled).</summary>
    public static Exception Rejection<T>(RSG.IPromise<T> promise)
    {
        Exception error = null;
        promise.Catch(e => error = e);
        return error;
    }

    /// <summary>The backend's own catalog list for the game's version; a change to it is served until undone.</summary>
    public static System.Collections.Generic.List<PlayFab.ClientModels.CatalogItem> ServedCatalog()
    {
        System.Collections.Generic.List<PlayFab.ClientModels.CatalogItem> catalog = null;
        PlayFabClientAPI.GetCatalogItems(new GetCatalogItemsRequest { CatalogVersion = Config.Instance.catalogVersion }, result => catalog = result.Catalog, null);
        return catalog;
    }

    /// <summary>Sets a (private, serialized) field as a scene file would.</summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, ALL).SetValue(target, value);
    }

    /// <summary>Logs in as the device's guest (the backend refuses calls before a login).</summary>
    public static void Login()
    {
        LoginService.LoginWithCustomID();
    }

    static string Full(string path)
    {
        return path.StartsWith("Game/") || path.StartsWith("LoadScreen") ? path : "Game/View/" + path;
    }
}

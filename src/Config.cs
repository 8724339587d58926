/*
 * A ScriptableObject singleton holding launch settings, app identifiers, ad system IDs and game
 * rules. Play.Init reads rulesData through the singleton instance, so the asset must load before a
 * play starts. The static fields are shared process-wide and, being static, are not serialized
 * into the asset.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Config", menuName = "ScriptableObject/Config", order = 1)]
public class Config : SingletonScriptableObject<Config>
{
    // Launch
    [Header("Launch")]
    public LaunchMode launchMode;
    // Test Launch
    public static TestLevelData testLevelData;
    /// <summary>
    /// Static, so it lives outside the asset and starts null until assigned elsewhere.
    /// </summary>
    public static SettingsData settingsData = null;

    // App
    [Header("App")]
    public string deviceID;
    public string catalogVersion;
    public string publisherDataVersion;

    // AdSystem
    [Header("AdSystem")]
    public string adSystemTestDeviceID;
    [SerializeField]
    private string adSystemAndroidAppID;
    [SerializeField]
    private string adSystemAndroidInsterstitialID;
    [SerializeField]
    private string adSystemAndroidRewardedID;
    [SerializeField]
    private string adSystemIOSAppID;
    [SerializeField]
    private string adSystemIOSInsterstitialID;
    [SerializeField]
    private string adSystemIOSRewardedID;

    // Game
    [Header("Game")]
    public RulesData rulesData;
    
    // Computed Vars
    public string AdSystemAppID
    {
        // Returns the Android app ID on every platform. The two properties below do the same with
        // their Android IDs.
        get
        {
            return adSystemAndroidAppID;
        }
    }
    public string AdSystemInterstitialID
    {
        get
        {
            return adSystemAndroidInsterstitialID;
        }
    }
    public string AdSystemRewardedID
    {
        get
        {
            return adSystemAndroidRewardedID;
        }
    }
}

/*
 * Holds the player's privacy and no-ads flags with nested analytics, settings and customization
 * data. Each nested object is created by a field initializer when a PlayerData is constructed. The
 * string constants are declared alongside these fields.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerData
{
    /* Constants */
    public const string HAS_ACCEPTED_PRIVACY = "HasAcceptedPrivacy";
    public const string NO_ADS_KEY = "NoAds";
    public const string ANALYTICS_DATA_KEY = "AnalyticsData";
    public const string SETTINGS_DATA_KEY = "SettingsData";
    public const string CUSTOMIZATION_DATA_KEY = "CustomizationData";


    /* Variables */
    public bool hasAcceptedPrivacy;
    public bool noAds;
    public AnalyticsData analyticsData = new AnalyticsData();
    public SettingsData settingsData = new SettingsData();
    public CustomizationData customizationData = new CustomizationData();
}

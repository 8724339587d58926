using System;
using System.Globalization;

/// <summary>
/// The constant strings are storage keys for the matching fields.
/// </summary>
[Serializable]
public class AnalyticsData
{
    /* Constants */
    public const string CREATED_AT = "CreatedAt";
    public const string TOTAL_PLAYS_KEY = "TotalPlays";
    public const string HAS_RATED_US_KEY = "HasRatedUs";
    public const string HAS_MAILED_US_KEY = "HasMailedUs";

    /* Variables */
    public string createdAt;
    public int totalSessions;
    public bool hasRatedUs;
    public bool hasMailedUs; 
    public string lastRateUsReminderDate;
    public int lastRateUsReminderTotalSessions;

    public AnalyticsData()
    {
        // Dates are stored as strings in the invariant culture's format, and the getters parse them
        // back the same way, whatever the device's locale.
        createdAt = DateTime.Now.ToString(CultureInfo.InvariantCulture);
        lastRateUsReminderDate = DateTime.Now.ToString(CultureInfo.InvariantCulture);
    }

    /* Computed Props */
    public DateTime CreatedAt { get { return (DateTime.Parse(createdAt, CultureInfo.InvariantCulture)); } }



    /// <summary>
    /// True on every third session count (0, 3, 6, ...) until the player has rated.
    /// </summary>
    public bool IsRateUsPlay { get { return !hasRatedUs && totalSessions % 3 == 0; } }
    public DateTime LastRateUsReminderDate { get { return (DateTime.Parse(lastRateUsReminderDate, CultureInfo.InvariantCulture)); } }
}

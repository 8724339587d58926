/*
 * Keeps the privacy-accepted flag in PlayerPrefs as the string "true", so a missing key reads as
 * not accepted.
 */
using UnityEngine;

public class GDPRService
{
  private const string GDPR = "PrivacyAccepted";
  private const string TRUE = "true";

  public GDPRService()
  {
  }

  public static bool GetPrivacyAccepted()
  {
    return PlayerPrefs.GetString(GDPR) == TRUE;
  }

  public static void SetPrivacyAccepted()
  {
    PlayerPrefs.SetString(GDPR, TRUE);
    PlayerPrefs.Save();
  }
}

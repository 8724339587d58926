/// <summary>
/// Quality choices, ordered to match the settings panel's toggle buttons by index.
/// </summary>
public enum QualityLevel
{
    Low,
    Medium,
    High
}

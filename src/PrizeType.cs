/// <summary>
/// Reasons a prize is given: a finished rewarded video or an arena win.
/// </summary>
public enum PrizeType
{
    RewardedVideoCompleted,
    ArenaWin
}

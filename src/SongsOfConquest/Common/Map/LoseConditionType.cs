namespace SongsOfConquest.Common.Map
{
    /// <summary>
    /// What makes a team lose under a lose condition.
    /// </summary>
    public enum LoseConditionType
    {
        AllTownsLost,
        AllCommandersDefeated
    }
}

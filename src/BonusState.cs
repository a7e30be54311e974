/// <summary>
/// State of one day of the seven-day bonus: claimed, claimable today, or not yet.
/// </summary>
public enum BonusState
{
    Already,
    Normal,
    Cannot
}

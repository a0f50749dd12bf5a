/*
 * Names quest states; None is zero, so it is the default.
 */
namespace Zalnovel
{
    public enum QuestState
    {
        None,
        Accepted,
        Failed,
        Success,
        TurnedIn
    }
}

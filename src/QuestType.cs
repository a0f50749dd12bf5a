/*
 * Names three quest types; Assassination is zero and thus the default.
 */
namespace Zalnovel
{
    public enum QuestType
    {
        Assassination,
        Race,
        Escort
    }
}

/*
 * Names relationship kinds; Stranger is zero and so the default value.
 */
namespace Zalnovel
{
    public enum Relationship
    {
        Stranger,
        Bodyguard,
        Enemy,
        Questgiver,
        FormerBodyguard
    }
}

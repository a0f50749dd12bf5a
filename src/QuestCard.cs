/*
 * Holds a single public reference to the FOPerson who gives the quest.
 */
using GTA.Math;
using GTA;
namespace Zalnovel
{
    public class QuestCard
    {
        public FOPerson Questgiver;
    }
}

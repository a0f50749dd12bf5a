/*
 * Lists Pipboy categories in one enum numbered from zero; Status through Reputation fall under the
 * Stats comment, and All precedes Weapons through ItemsQuest.
 */
namespace Zalnovel
{
    public enum PipboyCategory
    {
        Help,
        Radio,
        Quests,
        Lore,
        //Stats
        Status,
        Special,
        Skills,
        Perks,
        General,
        Reputation,
        All,
        Weapons,
        Armor,
        Junk,
        Consumable,
        ItemsMisc,
        ItemsQuest
    }
}

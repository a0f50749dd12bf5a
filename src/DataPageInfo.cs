/*
 * Builds the list of entries a Pipboy screen shows for a clicked page and category. GetStatPage
 * picks a builder by e.originPage, and that builder picks a branch by e.originCategory and returns
 * a List<StatsPageItem>. Most entries are fixed text with an image path from
 * Helpers.GetPathToFosaPNG and a FosaClickArgs that carries layout settings: label size,
 * description size, text offsets and the scroll or move flags. Radio entries carry a station
 * number instead. Live data comes only from Core.PlayerData items and quests,
 * Core.RadioManager.HasSelfRadio, SettingsManager and HelpStringLibrary. Any category a builder
 * does not handle yields null, so callers must check for it.
 */
using System.Collections.Generic;
using System.Text;

namespace Zalnovel
{
    /// <summary>
    /// Holds no fields and caches nothing, so each call rebuilds the entries it returns. Quests is
    /// the exception: it hands back Core.PlayerData.CurrentQuests as it stands. The Items list
    /// starts from whatever Core.Pipboy.ConvertLootListToItemButtons gives.
    /// </summary>
    public class DataPageInfo
    {
        /// <summary>
        /// Only e.originPage is read here; the chosen builder then reads e.originCategory. The
        /// result can be null when the page has no branch for the category, for example the Data
        /// page with the Special category.
        /// </summary>
        public static List<StatsPageItem> GetStatPage(FosaClickArgs e)
        {
            switch (e.originPage)
            {
                // default shares the Stats body, so any page value other than Data or Items goes
                // to StatsPageContent, including a value outside the enum. Placing default first
                // does not change matching in C#.
                default:
                case PipboyPage.Stats:
                    return StatsPageContent(e);
                case PipboyPage.Data:
                    return DataPageContent(e);
                case PipboyPage.Items:
                    return ItemPageContent(e);
            }
        }

        /// <summary>
        /// Ignores e entirely and always returns the player's items as buttons. The one explanatory
        /// text entry is appended after them, so it sits at the end of the list.
        /// </summary>
        private static List<StatsPageItem> ItemPageContent(FosaClickArgs e)
        {
            // Core.PlayerData.Items is the only input. The list the converter returns is the one
            // that gets the extra entry and is returned.
            List<StatsPageItem> list = Core.Pipboy.ConvertLootListToItemButtons(Core.PlayerData.Items);

            FosaClickArgs FosaArgs = new FosaClickArgs();
            FosaArgs.newLabelSize = 0.4f;
            // The 0.4 label size and 90 y offset apply only to the appended text entry. The item
            // buttons keep whatever arguments the converter gave them.
            FosaArgs.OffsetTextYBy = 90;

            // This entry takes the label size and text offset configured just above.
            list.Add(new StatsPageItem("", "Alpha 5: Below categories don't work yet, coming soon!  \n\nThis info-panel will soon display pertinent item stats such as damage/weight/armor etc, what an item will salvage into (IE 5 wood scraps + 2 metal scraps), whether or not an item can earn say '+5 Science' when equipped.  More info coming soon!", "", FosaArgs));
            return list;
        }

        /// <summary>
        /// Tests Status, Special, Skills, Perks, General and Reputation in that order. Each
        /// matching branch returns, so at most one runs, and any other category falls through to
        /// the null at the end.
        /// </summary>
        private static List<StatsPageItem> StatsPageContent(FosaClickArgs e)
        {
            if (e.originCategory == PipboyCategory.Status)
            {
                List<StatsPageItem> list = new List<StatsPageItem>();
                // One FosaClickArgs is created per branch and passed to each entry of that branch.
                // Setting a field on it before the Add calls therefore sets it for all of them.
                FosaClickArgs FosaArgs = new FosaClickArgs();
                FosaArgs.newLabelSize = 0.3f;
                // BigStringToMultipleUIText treats a description size of 0 as unset and falls back
                // to 0.26.
                FosaArgs.newDescriptionSize = 0f;
                FosaArgs.OffsetTextYBy = 110;
                // BigStringToMultipleUIText puts x at half the container width plus OffsetTextX,
                // so -125 shifts the centred text 125 pixels left; a 500-wide container would
                // centre it at 125. On this non-Data page the first line's y is 200 + 110 = 310.
                FosaArgs.OffsetTextX = -125;

                // The Status image is the fixed file statusMain.png under the StatsPage image
                // type, not a numbered file like the other branches use.
                list.Add(new StatsPageItem("", "Under Construction", Helpers.GetPathToFosaPNG(FosaImageType.StatsPage, "statusMain.png"), FosaArgs));
                return list;
            }
            if (e.originCategory == PipboyCategory.Special)
            {
                List<StatsPageItem> list = new List<StatsPageItem>();
                FosaClickArgs FosaArgs = new FosaClickArgs();
                // The label is larger here than in Skills (0.5 against 0.4), while both branches
                // use the same 90 y offset.
                FosaArgs.newLabelSize = 0.5f;
                // A 0.3 description size gives (int)(0.3 * 16) = 4 in BigStringToMultipleUIText.
                // Text then wraps at about 49 - 4 = 45 characters, and lines are 10 + 4 / 2 = 12
                // pixels apart.
                FosaArgs.newDescriptionSize = 0.3f;
                FosaArgs.OffsetTextYBy = 90;

                // Images are chosen by a hand-written index: ImageIndexToPath(0) yields "0.png" in
                // the PipboySpecial set. Reordering these entries does not move their images,
                // because each index is written out per entry.
                list.Add(
                    new StatsPageItem(
                    name:
                        "Strength   ?",
                    description:
                        "Strength is a measure of your raw physical power.  It affects how much you can carry, the power of all melee attacks, and your effectiveness with many heavy weapons.",
                    imagePath:
                        Helpers.GetPathToFosaPNG(FosaImageType.PipboySpecial, ImageIndexToPath(0)), FosaArgs));

                list.Add(
                    new StatsPageItem(
                    name:
                        "Perception   ?",
                    description:
                        "A high Perception grants a bonus to the Explosives, Lockpick and Energy Weapons skills, and determines when red compass markings appear (which indicate threats.)",
                    imagePath:
                        Helpers.GetPathToFosaPNG(FosaImageType.PipboySpecial, ImageIndexToPath(1)), FosaArgs));

                list.Add(
                    new StatsPageItem(
                    name:
                        "Endurance   ?",
                    description:
                        "Endurance is a measure of your overall physical fitness.  A high Endurance gives bonuses to health, environmental resistances, and the survival and unarmed skills.",
                    imagePath:
                        Helpers.GetPathToFosaPNG(FosaImageType.PipboySpecial, ImageIndexToPath(2)), FosaArgs));

                list.Add(
                    new StatsPageItem(
                    name:
                        "Charisma    ?",
                    description:
                        "Having a high Charisma will improve people's disposition toward you, and give bonuses to both the Barter and Speech skills.",
                    imagePath:
                        Helpers.GetPathToFosaPNG(FosaImageType.PipboySpecial, ImageIndexToPath(3)), FosaArgs));

                list.Add(
                    new StatsPageItem(
                    name:
                        "Intelligence   ?",
                    description:
                        "Intelligence affects the Science, Repair and Medicine skills.  The higher your Intelligence, the more Skill Points you'll be able to distribute when you level up.",
                    imagePath:
                        Helpers.GetPathToFosaPNG(FosaImageType.PipboySpecial, ImageIndexToPath(4)), FosaArgs));

                list.Add(
                    new StatsPageItem(
                    name:
                        "Agility   ?",
                    description:
                        "Agility affects your Guns and Sneak skills, and the number of Action Points available for V.A.T.S. ",
                    imagePath:
                        Helpers.GetPathToFosaPNG(FosaImageType.PipboySpecial, ImageIndexToPath(5)), FosaArgs));

                list.Add(
                    new StatsPageItem(
                    name:
                        "Luck   ?",
                    description:
                        "Raising your luck will raise all of your skills a little.  Having a high luck will also improve your critical chance with all weapons.",
                    imagePath:
                        Helpers.GetPathToFosaPNG(FosaImageType.PipboySpecial, ImageIndexToPath(6)), FosaArgs));

                list.Add(
                    new StatsPageItem(
                    name:
                        "   ?",
                    description:
                        "Nothing in the Pipboy has an actual effect yet except Items and Radio. With the Pipboy interface complete, the ability to customize your character and have there be an effect is the next step!",
                    imagePath:
                        Helpers.GetPathToFosaPNG(FosaImageType.PipboySkills, ImageIndexToPath(8)), FosaArgs));

                return list;
            }
            if (e.originCategory == PipboyCategory.Skills)
            {
                // Nine skill entries share this args object. Only the label size and y offset are
                // set, so the description size keeps whatever a new FosaClickArgs starts with.
                List<StatsPageItem> list = new List<StatsPageItem>();
                FosaClickArgs FosaArgs = new FosaClickArgs();
                FosaArgs.newLabelSize = 0.4f;
                FosaArgs.OffsetTextYBy = 90;

                // Indices run 0 to 8 in list order, so the entries take "0.png" through "8.png"
                // from the PipboySkills set.
                list.Add(
                    new StatsPageItem(
                    name:
                        "Barter ??",
                    description:
                        "The Barter skill affects the prices you get for buying and selling items.  In general, the higher your Barter skill, the lower your prices on purchased items.",
                    imagePath:
                        Helpers.GetPathToFosaPNG(FosaImageType.PipboySkills, ImageIndexToPath(0)), FosaArgs));

                list.Add(
                    new StatsPageItem(
                    name:
                        "Energy Weapons ??",
                    description:
                        "The Energy Weapons skill determines you effectiveness with any weapon that uses Small Energy Cells, Micro Fusion Cells, EC Packs, or Flamer Fuel as ammunition.",
                    imagePath:
                        Helpers.GetPathToFosaPNG(FosaImageType.PipboySkills, ImageIndexToPath(1)), FosaArgs));

                list.Add(
                    new StatsPageItem(
                    name:
                        "Explosives  ??",
                    description:
                        "The Explosives skill determines the ease of disarming any hostile mines and the effectiveness of any explosive weapon (all mines, all grenades, Missile Launcher, Fat Man, etc.).",
                    imagePath:
                        Helpers.GetPathToFosaPNG(FosaImageType.PipboySkills, ImageIndexToPath(2)), FosaArgs));

                list.Add(
                    new StatsPageItem(
                    name:
                        "Guns  ??",
                    description:
                        "Guns determine your effectiveness with any weapon that uses conventional ammunition, IE none of that crazy energy weapon shit.",
                    imagePath:
                        Helpers.GetPathToFosaPNG(FosaImageType.PipboySkills, ImageIndexToPath(3)), FosaArgs));

                list.Add(
                    new StatsPageItem(
                    name:
                        "Lockpick ??",
                    description:
                        "The Lockpick skill is used to open locked doors and containers.",
                    imagePath:
                        Helpers.GetPathToFosaPNG(FosaImageType.PipboySkills, ImageIndexToPath(4)), FosaArgs));

                list.Add(
                    new StatsPageItem(
                    name:
                        "Medicine ??",
                    description:
                        "The Medicine skill determines how many Hit Points you'll replenish upon using a Stimpak, and the effectiveness of Rad-X and RadAway.",
                    imagePath:
                        Helpers.GetPathToFosaPNG(FosaImageType.PipboySkills, ImageIndexToPath(5)), FosaArgs));

                list.Add(
                    new StatsPageItem(
                    name:
                        "Melee Weapons ??",
                    description:
                        "The Melee Weapons skill determines your effectiveness with any melee weapon, from the simple lead pupe all the way up to the high-tech Super Sledge.",
                    imagePath:
                        Helpers.GetPathToFosaPNG(FosaImageType.PipboySkills, ImageIndexToPath(6)), FosaArgs));

                list.Add(
                    new StatsPageItem(
                    name:
                        "Repair ??",
                    description:
                        "The Repair skill allows you to maintain any weapons and apparel.  In addition, Repair allows you to create items and Guns ammunition at reloading benches.",
                    imagePath:
                        Helpers.GetPathToFosaPNG(FosaImageType.PipboySkills, ImageIndexToPath(7)), FosaArgs));

                list.Add(
                    new StatsPageItem(
                    name:
                        "Science ??",
                    description:
                        " The science skill represents your combined scientific knowledge, and is primarily used to hack restricted computer terminals.  It can also be used to recycle Energy Cells. ",
                    imagePath:
                        Helpers.GetPathToFosaPNG(FosaImageType.PipboySkills, ImageIndexToPath(8)), FosaArgs));

                return list;
            }
            // Perk entries use the name and description constructor only, so they carry no image
            // path and no FosaClickArgs. The trailing spaces in some names are part of the
            // displayed text.
            if (e.originCategory == PipboyCategory.Perks)
            {
                return new List<StatsPageItem>()
                {
                    new StatsPageItem(name:
                        "Abominable", description:
                        ""),
                    new StatsPageItem(name:
                        "Action Boy", description:
                        ""),
                    new StatsPageItem(name:
                        "Adamantium Skeleton", description:
                        ""),
                    new StatsPageItem(name:
                        "Animal Control", description:
                        ""),
                    new StatsPageItem(name:
                        "Bloody Mess", description:
                        ""),
                    new StatsPageItem(name:
                        "Brainless", description:
                        ""),
                    new StatsPageItem(name:
                        "Bug Stomper                  ", description:
                        ""),
                    new StatsPageItem(name:
                        "Chemist                      ", description:
                        ""),
                    new StatsPageItem(name:
                        "Confirmed Bachelor           ", description:
                        ""),
                    new StatsPageItem(name:
                        "Commando                     ", description:
                       ""),
                    new StatsPageItem(name:
                        "Comprehension              ", description:
                        ""),
                    new StatsPageItem(name:
                        "Concentrated Fire            ", description:
                        ""),
                    new StatsPageItem(name:
                        "Cowboy                       ", description:
                        ""),
                    new StatsPageItem(name:
                        "Demolition Expert            ", description:
                        ""),
                    new StatsPageItem (name:
                        "(and MANY more eventually)   ", description:
                        ""),
                };
            }
            // Each count is part of its name string and is fixed text, not read from player data.
            // The run of spaces separates the label from its number inside one string.
            if (e.originCategory == PipboyCategory.General)
            {

                return new List<StatsPageItem>()
                {
                    new StatsPageItem(name:
                        "Quests Completed             125", description:
                        ""),
                    new StatsPageItem(name:
                        "Items Crafted                304",description:
                        ""),
                    new StatsPageItem(name:
                        "Locks Picked                 907", description:
                        ""),
                    new StatsPageItem(name:
                        "Computers Hacked             1532", description:
                        ""),
                    new StatsPageItem(name:
                        "Stimpaks Taken               304", description:
                        ""),
                    new StatsPageItem(name:
                        "Rad-X Taken                  907", description:
                       ""),
                    new StatsPageItem(name:
                        "RadAway Taken                1532", description:
                        ""),
                    new StatsPageItem(name:
                        "Chems Taken                  304", description:
                        ""),
                    new StatsPageItem(name: 
                        "Times Addicted               907", description: 
                        ""),
                    new StatsPageItem(name: 
                        "Speech Successes             1532", description: 
                        ""),
                    new StatsPageItem(name:
                        "Pockets Picked               304", description: 
                        ""),
                    new StatsPageItem(name:
                        "Pants Exploded               907", description: 
                        ""),
                    new StatsPageItem(name:
                        "Books Read                   1532", description:
                        ""),
                    new StatsPageItem(name:
                        "Health From Stimpaks         907", description:
                        ""),
                    new StatsPageItem(name:
                        "Weapons Created              1532", description:
                        "")
                };
            }
            if (e.originCategory == PipboyCategory.Reputation)
            {
                FosaClickArgs FosaArgs = new FosaClickArgs();
                FosaArgs.newDescriptionSize = 0.8f;
                FosaArgs.OffsetTextYBy = 85;

                // Each faction entry pairs a standing word with an image file under the
                // PipboyReputation type. File names and extensions are passed exactly as written,
                // with png and jpg mixed.
                return new List<StatsPageItem>()
                {
                     new StatsPageItem(
                     name:
                        "The Families",
                     description:
                        "Idolized", imagePath:
                     Helpers.GetPathToFosaPNG(FosaImageType.PipboyReputation, "thefam.png"), FosaArgs),

                    new StatsPageItem(
                    name:
                        "Los Santos Vagos",
                    description:
                        "Idolized", imagePath:
                    Helpers.GetPathToFosaPNG(FosaImageType.PipboyReputation, "vagos.png"), FosaArgs),

                    new StatsPageItem(
                    name:
                        "The Lost MC",
                    description:
                        "Hated", imagePath:
                    Helpers.GetPathToFosaPNG(FosaImageType.PipboyReputation, "thelost.png"), FosaArgs),

                    new StatsPageItem(
                    name:
                        "Varrios Los Aztecas",
                    description:
                        "Hated", imagePath:
                    Helpers.GetPathToFosaPNG(FosaImageType.PipboyReputation, "aztec.jpg"), FosaArgs),

                    new StatsPageItem(
                    name:
                        "Trevor Phillips Enterprises",
                    description:
                        "Hated", imagePath:
                    Helpers.GetPathToFosaPNG(FosaImageType.PipboyReputation, "rev.png"), FosaArgs),

                    new StatsPageItem(
                    name:
                        "Marabunta Grande",
                    description:
                        "Hated", imagePath:
                    Helpers.GetPathToFosaPNG(FosaImageType.PipboyReputation, "mara.jpg"), FosaArgs),

                    new StatsPageItem(
                    name:
                        "Ballas",
                    description:
                        "Hated", imagePath:
                    Helpers.GetPathToFosaPNG(FosaImageType.PipboyReputation, "ballas.png"), FosaArgs),

                    new StatsPageItem(
                    name:
                        "O'Neil Brothers",
                    description:
                        "Hated", imagePath:
                    Helpers.GetPathToFosaPNG(FosaImageType.PipboyReputation, "neil.png"), FosaArgs),

                    new StatsPageItem(
                    name:
                        "Gambetti Crime Family",
                    description:
                        "Hated", imagePath:
                    Helpers.GetPathToFosaPNG(FosaImageType.PipboyReputation, "gamb.png"), FosaArgs),

                    new StatsPageItem(
                     name:
                        "Los Santos Triads",
                     description:
                        "Hated", imagePath:
                     Helpers.GetPathToFosaPNG(FosaImageType.PipboyReputation, "triad.png"), FosaArgs),

                     new StatsPageItem(
                    name:
                        "Civil Border Patrol",
                    description:
                        "Hated", imagePath:
                    Helpers.GetPathToFosaPNG(FosaImageType.PipboyReputation, "civ.JPG"), FosaArgs),

                    new StatsPageItem(
                    name:
                        "Kkangpae",
                    description:
                        "Hated", imagePath:
                    Helpers.GetPathToFosaPNG(FosaImageType.PipboyReputation, "kang.jpg"), FosaArgs),

                    new StatsPageItem(
                    name:
                        "The Professionals",
                    description:
                        "Hated", imagePath:
                    Helpers.GetPathToFosaPNG(FosaImageType.PipboyReputation, "pro.png"), FosaArgs),

                     new StatsPageItem(
                     name:
                        "Armenian Mob",
                     description:
                        "Hated", imagePath:
                     Helpers.GetPathToFosaPNG(FosaImageType.PipboyReputation, "arm.jpg"), FosaArgs),
                };
            }
            // Reached by any category not matched above, for instance Quests or Radio when the
            // page was Stats or defaulted to it.
            return null;
        }

        /// <summary>
        /// Handles Quests, Lore, Radio and Help; every other category returns null.
        /// </summary>
        private static List<StatsPageItem> DataPageContent(FosaClickArgs e)
        {
            if (e.originCategory == PipboyCategory.Quests)
            {
                // No entries are built here. Whatever Core.PlayerData.CurrentQuests holds is
                // returned, so a null there reaches the caller as null.
                return Core.PlayerData.CurrentQuests;
            }
            if (e.originCategory == PipboyCategory.Lore)
            {
                FosaClickArgs FosaArgs = new FosaClickArgs(PipboyPage.Data, PipboyCategory.Quests);
                FosaArgs.Scrollable = true;
                FosaClickArgs FosaArgs2 = new FosaClickArgs(PipboyPage.Data, PipboyCategory.Quests);
                FosaArgs2.Scrollable = false;
                FosaArgs2.MoveTextUp = true;

                return new List<StatsPageItem>()
                {
                    new StatsPageItem(name: "Complete Nonsense: I'll Read It To You", description:"Scroll these 'stories' with either mousewheel, or RS up/down if using XBox Controller.\n             \n               \n            \nThese are just a couple silly examples to show what's in store for the 'Lore' category!!", "", FosaArgs2),
                    new StatsPageItem(name:"On Running Up a Mountain", description:" Is there a somebody goat of the mountain here?  No?", "", FosaArgs2),
                    new StatsPageItem("Franklin & Lamar: A Treasured History", "Franklin attended Davis High School along with Lamar Davis, Tanisha Jackson and Tonya Wiggins, but was expelled for assaulting a teacher. Around this time, he began the life of a gang banger and dope dealer and started committing various petty crimes such as carjackings and small-time bank robberies with Lamar. During their first bank robbery, they stole $2000 but did not get to keep the money, because a dye pack spilled onto the money. Franklin also worked for a local drug dealer named Marcus, whom he later killed. Franklin's life of petty crime caught up with him in 2008, when he was arrested and sent to prison. After his release, he decided to give up his previous gang life and get some proper work. few months before the start of his story, Franklin moved beyond the role of ghetto - based street dealer when he and Lamar began working for Armenian gangster Simeon Yetarian.Yetarian owns a car dealership which acts as a front for a loansharking and extortion business.Yetarian's dealership sells cars to people who can't afford them and when they default on the exorbitant interest payments, Franklin and Lamar repossess the cars.Around the same time, he receives a message from Tanisha that she is breaking up with him due to her brother's death and fearing that the Franklin's criminal lifestyle will bring her to harm.", Helpers.GetPathToFosaPNG(FosaImageType.PipboyArtwork, "franklamar.jpg"), FosaArgs),
                    new StatsPageItem("The history of Trevor's mustache", "Trevor was born and raised in Canada, near the Canada/United States border or as he calls it - the \"Canadian border region of America\". In a conversation with Franklin while hanging out, he claims he \"grew up in five states, two countries, fourteen different homes, eight fathers, three care homes, two correctional facilities, one beautiful, damaged flower of a mother\" and has \"served time, my country, your country and myself.\" Even as a child, he had a history of rage issues and violent impulses that ruined his attempts to fit into society (notably, it is implied that he, in a fit of rage, sodomized his hockey coach with a hockey stick and he implies in a conversation with Cletus that at some point he strangled a clarinet player with his own instrument). Trevor also mentions how he killed various animals and \"drifters\" even during the early years of his life.Trevor's childhood itself was an unhappy one. His father was physically abusive towards him, while his mother was emotionally abusive, overbearing, treated him with condescension and saw him as a \"useless boy\" who cared little about his mother. When he was a child, Trevor's father abandoned him in a shopping mall, which Trevor later burned down in retaliation.Trevor also had a brother named Ryan, whom Trevor was not fond of.Ryan died in an \"accident\" prior to 2013.", Helpers.GetPathToFosaPNG(FosaImageType.PipboyArtwork, "trevor.jpg"), FosaArgs)
                };
            }
            if (e.originCategory == PipboyCategory.Radio)
            {
                List<StatsPageItem> list = new List<StatsPageItem>();
                
                // The self-radio entry is added only when Core.RadioManager.HasSelfRadio is true.
                // It goes in before every other station, so when present it heads the list.
                if (Core.RadioManager.HasSelfRadio)
                    list.Add(new StatsPageItem("Galaxy News Radio (Self-Radio)", RadioManager.GetRadioDescription(17), Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "galaxy.png"), new FosaClickArgs(17)));
                
                // Each station passes one number both to GetRadioDescription and to the
                // FosaClickArgs constructor, so its description and its args come from the same
                // value. List order is not numeric: 4 sits between 9 and 8.
                list.Add(new StatsPageItem("Vinewood Boulevard Radio", RadioManager.GetRadioDescription(16), Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "16.png"), new FosaClickArgs(16)));
                list.Add(new StatsPageItem("Space 103.2", RadioManager.GetRadioDescription(15), Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "space.png"), new FosaClickArgs(15)));
                list.Add(new StatsPageItem("Radio Mirror Park", RadioManager.GetRadioDescription(14), Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "14.png"), new FosaClickArgs(14)));
                list.Add(new StatsPageItem("The Lab", RadioManager.GetRadioDescription(13), Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "13.png"), new FosaClickArgs(13)));
                list.Add(new StatsPageItem("The Low Down 91.1", RadioManager.GetRadioDescription(12), Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "12.png"), new FosaClickArgs(12)));
                list.Add(new StatsPageItem("FlyLo F.M.", RadioManager.GetRadioDescription(11), Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "11.png"), new FosaClickArgs(11)));
                list.Add(new StatsPageItem("Worldwide F.M.", RadioManager.GetRadioDescription(10), Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "10.png"), new FosaClickArgs(10)));
                list.Add(new StatsPageItem("The Blue Ark", RadioManager.GetRadioDescription(9), Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "9.png"), new FosaClickArgs(9)));
                list.Add(new StatsPageItem("West Coast Talk Radio", RadioManager.GetRadioDescription(4), Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "4.png"), new FosaClickArgs(4)));
                list.Add(new StatsPageItem("West Coast Classics", RadioManager.GetRadioDescription(8), Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "8.png"), new FosaClickArgs(8)));
                list.Add(new StatsPageItem("East Los F.M.", RadioManager.GetRadioDescription(7), Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "7.png"), new FosaClickArgs(7)));
                list.Add(new StatsPageItem("Soulwax F.M.", RadioManager.GetRadioDescription(6), Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "6.png"), new FosaClickArgs(6)));
                list.Add(new StatsPageItem("Rebel Radio", RadioManager.GetRadioDescription(5), Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "5.png"), new FosaClickArgs(5)));
                list.Add(new StatsPageItem("Channel X", RadioManager.GetRadioDescription(3), Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "3.png"), new FosaClickArgs(3)));
                list.Add(new StatsPageItem("Radio Los Santos", RadioManager.GetRadioDescription(2), Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "2.png"), new FosaClickArgs(2)));
                list.Add(new StatsPageItem("Non-Stop Pop", RadioManager.GetRadioDescription(1), Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "1.png"), new FosaClickArgs(1)));
                list.Add(new StatsPageItem("Los Santos Rock Radio", RadioManager.GetRadioDescription(0), Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "0.png"), new FosaClickArgs(0)));
                // Radio Off uses 20, a number no station entry here uses, and an empty image path.
                list.Add(new StatsPageItem("Radio Off", "Peace and quiet.\n                           \nDISCLAIMER: We at RobCo Industries can guarantee neither.  Thank you, have a nice day.", "", new FosaClickArgs(20)));

                return list;
            }
            if (e.originCategory == PipboyCategory.Help)
            {
                List<StatsPageItem> list = new List<StatsPageItem>();

                // All five help entries share this one args object, which sets NoImage, MoveTextUp
                // and Scrollable. Through BigStringToMultipleUIText, page Data plus MoveTextUp
                // puts the first line at 180 - 110 = 70 plus OffsetTextYBy.
                FosaClickArgs FosaArgs = new FosaClickArgs(PipboyPage.Data, PipboyCategory.Help);
                FosaArgs.NoImage = true;
                FosaArgs.MoveTextUp = true;
                FosaArgs.Scrollable = true;

                // The description strings are requested anew from SettingsManager and
                // HelpStringLibrary each time this branch runs; none of them is stored here.
                list.Add(new StatsPageItem(name:"Controls", description:SettingsManager.GetControlsString(), "", FosaArgs));
                list.Add(new StatsPageItem(name:"What's next for FO:SA", description:HelpStringLibrary.Help(HelpStringLibrary.HelpContentInfo.WhatsNext), "", FosaArgs));
                list.Add(new StatsPageItem(name:"Support", description:HelpStringLibrary.Help(HelpStringLibrary.HelpContentInfo.SupportInfo), "", FosaArgs));
                list.Add(new StatsPageItem(name:"FAQ", description:HelpStringLibrary.Help(HelpStringLibrary.HelpContentInfo.FAQ), "", FosaArgs));
                list.Add(new StatsPageItem(name:"Known Issues", description:HelpStringLibrary.Help(HelpStringLibrary.HelpContentInfo.KnownIssues), "", FosaArgs));

                return list;
            }

            // Any category other than the four above ends here with null.
            return null;
        }

        /// <summary>
        /// Builds a file name by appending ".png" to the index's decimal text: 3 gives "3.png". The
        /// Special and Skills branches use it with indices 0 to 8.
        /// </summary>
        private static string ImageIndexToPath(int i)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(i.ToString());
            sb.Append(".png");
            return sb.ToString();
        }
    }
}

/*
 * Holds the player's state: a quest list seeded with three placeholder entries, a speech value
 * starting at 40, collected loot and an inventory flag. Speak routes to Audio.Speak for the
 * player's character with the frontend conversation parameters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GTA;
using GTA.Native;
namespace Zalnovel
{
    public class PlayerData
    {
        private List<StatsPageItem> _currentQuests = new List<StatsPageItem>();
        /// <summary>
        /// Returns the live list itself, so callers can add or remove quests directly.
        /// </summary>
        public List<StatsPageItem> CurrentQuests
        {
            get { return _currentQuests; }
        }
        private int _speech = 40;

        /// <summary>
        /// Changed only through IncreaseSpeech.
        /// </summary>
        public int Speech
        {
            get { return _speech; }
        }

        public bool ShowInventoryNow;

        public List<SingleLoot> Items = new List<SingleLoot>();

        /// <summary>
        /// Each entry holds a title, body text, an artwork path (empty for the first) and click
        /// arguments that open the Data page's Quests category.
        /// </summary>
        public PlayerData()
        {
            _currentQuests.Add(new StatsPageItem("'There's No Meaning To Any Of This...Yet'", "This is a placeholder quest.  The big project was getting the functionality of the Pipboy GUI up and running.  Next up... this quest log will reflect your active quests!  ....oh, and about that: the quest system is going to be getting a LOT of love!", "", new FosaClickArgs(PipboyPage.Data, PipboyCategory.Quests)));
            _currentQuests.Add(new StatsPageItem("'Traffic.  Traffic Never Changes.'", " \"I was in a traffic jam when all of a sudden these two little fuckers are trying to remove my hubcaps! Luckily I keep a golf club in the car, so I jumped out and started laying in to the bastards. Before I knew it there's a whole fucking gang of them attacking the car and I'm on the floor.The missus and the kids were screaming and I was taking a real hiding, before a couple of guys came over to break it all up. 'Cheers mate', I said to one of them, 'Can you believe the cheek of those cunts? Having a go at my car in broad fucking daylight?' But apparently it's 'what the monkeys do', and now I'm banned from West Midlands Safari Park.\" - Placeholder quest text copy-pasta, written by QRX at sickipedia.org ", Helpers.GetPathToFosaPNG(FosaImageType.PipboyArtwork, "perception.png"), new FosaClickArgs(PipboyPage.Data, PipboyCategory.Quests)));
            _currentQuests.Add(new StatsPageItem("Lost in Transit", "Ah! I see that you are a warlock of similar tastes to mine. Indeed, acquiring the Tome of the Cabal is a worthy aspiration. Did you know that it was once held within the walls of Lordaeron? It was vandalized though, almost half its pages removed. Who would commit such a heinous act? That half is lost, though rumor says that it fell into the hands of the centaur of the Thousand Needles.  The rest of the text was to be transferred to Ironforge, but was lost in transit on the coast west of Southshore.", Helpers.GetPathToFosaPNG(FosaImageType.PipboyArtwork, "transit.png"), new FosaClickArgs(PipboyPage.Data, PipboyCategory.Quests)));
        }

        /// <summary>
        /// No clamp is applied: a negative amount lowers the value and there is no upper limit.
        /// </summary>
        public void IncreaseSpeech(int amount)
        {
            _speech += amount;
        }

        /// <summary>
        /// Passes true for convo, so the line uses the frontend speech parameters.
        /// </summary>
        public static void Speak(VoiceReaction speak)
        {
            Audio.Speak(Game.Player.Character, speak, true);
        }

    }
}

/*
 * Keeps the game's radio in line with settings given at construction. The constructor clamps the
 * requested station, sets the mobile-radio and user-control switches through native calls, and
 * records whether the radio is locked. While locked, Update puts the player's radio back on the
 * stored station whenever it differs, and ChangeLockedStation only retargets that stored station;
 * while unlocked, ChangeLockedStation tunes directly. The static helpers give a logo path and a
 * text description for a station number.
 */
using System.Linq;
using GTA;
using GTA.Native;

namespace Zalnovel
{
    public class RadioManager : QuickUpdater
    {
        #region global variables
        /// <summary>
        /// When true, Update keeps the player's station at _station and ChangeLockedStation only
        /// changes the stored value.
        /// </summary>
        private bool _lockRadio;
        /// <summary>
        /// Target station index, held between 0 and 18 by the constructor.
        /// </summary>
        private int _station;
        private bool _hasSelfRadio = false;
        #endregion
        public bool HasSelfRadio { get { return _hasSelfRadio; } }
        #region Constructors and Static Converters

        public RadioManager(bool useMobileRad, bool lockRadio, int station, bool allowChange)
        {
            // A reported maximum station index above 17 sets HasSelfRadio and skips the cap at 16;
            // otherwise a requested station above 16 is cut to 16 before the 0 to 18 clamp. For
            // example, station 20 becomes 16 when the maximum is 17, but 18 when the maximum is
            // 20.
            if (Function.Call<int>(Hash._MAX_RADIO_STATION_INDEX) > 17)
            {
                _hasSelfRadio = true;
            }
            else if (station > 16)
            {
                station = 16;
            }
            // Both mobile-radio switches take the same useMobileRad value.
            Function.Call(Hash.SET_MOBILE_RADIO_ENABLED_DURING_GAMEPLAY, useMobileRad);
            Function.Call(Hash.SET_MOBILE_PHONE_RADIO_STATE, useMobileRad);
            _lockRadio = lockRadio;
            if (station > 18)
            {
                this._station = 18;
            }
            else if (station < 0)
            {
                _station = 0;
            }
            else
            {
                this._station = station;
            }

            // A locked radio always turns user radio control off, so allowChange only takes effect
            // when the radio is not locked.
            if (lockRadio)
            {
                Function.Call(Hash.SET_USER_RADIO_CONTROL_ENABLED, false);
            }
            else
            {
                Function.Call(Hash.SET_USER_RADIO_CONTROL_ENABLED, allowChange);
            }
        }

        public void ChangeLockedStation(int newStation)
        {
            // Stations up to 18 enable mobile radio and continue. 19 or above disables it and
            // returns, leaving the stored station and the current tuning as they were.
            if (newStation < 19)
                Function.Call(Hash.SET_MOBILE_RADIO_ENABLED_DURING_GAMEPLAY, 1);
            else
            {
                Function.Call(Hash.SET_MOBILE_RADIO_ENABLED_DURING_GAMEPLAY, 0);
                return;
            }

            // When locked, the new station is only stored, and Update applies it once it finds the
            // player on a different station. When unlocked, the station is tuned at once and
            // _station is left unchanged.
            if (_lockRadio)
                this._station = newStation;
            else
                Function.Call(Hash.SET_RADIO_TO_STATION_INDEX, newStation);
        }

        #endregion
        #region Internal Methods
        protected override void Update(int tick)
        {
            // The player's station is read on each Update and rewritten only when it differs, so
            // while locked a change of station by any means is undone on the next Update.
            if (_lockRadio && Function.Call<int>(Hash.GET_PLAYER_RADIO_STATION_INDEX) != _station)
            {
                Function.Call(Hash.SET_RADIO_TO_STATION_INDEX, _station);
            }
        }
        #endregion

        #region static stuff
        public static string GetPathToRadioLogo(int index)
        {
            // Builds the path to a file in the radio-logo folder through Helpers.GetPathToFosaPNG.
            return Helpers.GetPathToFosaPNG(FosaImageType.RadioLogo, "space.png");
        }

        public static string GetRadioDescription(int station)
        {
            // Cases compare against RadioStation values cast to int, so the argument must use the
            // same numeric station index; an index with no case gives an empty string.
            switch (station)
            {
                case ((int)RadioStation.LSRocksGtAAmericanRadio):
                    {
                        return "Los Santos Rock Radio plays classic rock and pop rock. It is hosted by Kenny Loggins.";
                    }
                case ((int)RadioStation.NonStopPopFMHottest100):
                    {
                        return "Non-Stop-Pop is a rhythmic adult contemporary radio station " +
                            "hosted by British model Cara Delevingne.  It plays " +
                            " a mix of pop, R&B, and dance hits.";
                    }
                case ((int)RadioStation.RadioLosSantosAmericanUrbanHits80Hz):
                    {
                        return "Radio Los Santos is a contemporary rap and hip-hop station, hosted by Big Boy.";
                    }
                case ((int)RadioStation.ChannelXPeoplesDeclarationofPunkatxxxHours56Hz):
                    {
                        return ("Channel X plays punk rock and is hosted by Black Flag frontman Keith Morris.");
                    }
                case ((int)RadioStation.WestCoastTalkRadioIdontcarewhatyousay42Hz):
                    {
                        return "\"Real Talk. Real Issues. Real Patronizing. Radio that’s all about you.\"\n\n" +
                                "West Coast Talk Radio (WCTR) is a talk radio show featuring many liberals, conservatives, and exotic people of San Andreas. Owned by AmmuNation and headquartered in West Vinewood, the station features several programs.";
                    }
                case ((int)RadioStation.RebelRadiotopno1country2892Hz):
                    {
                        return "\"The true sound of Blaine County -drunk, armed, and ready to party.\"\n\n" +
                            "Rebel Radio is hosted by \"The Dancing Outlaw\" Jesco White, who personally compiled the track listing for the station. The station broadcasts from the Rebel Radio Building in the Grand Senora Desert, close to the town of Harmony.";
                    }
                case ((int)RadioStation.SoulwaxFM00fashionableandfashionastical):
                    {
                        return ("Soulwax FM is a techno/house radio station hosted by Soulwax, a Belgian group of DJs and alternative rock/electronic band.");
                    }
                case ((int)RadioStation.EastLosFM15chillandhopnetc):
                    {
                        return "East Los FM is hosted by Don Cheto and Camilo Lara, a.k.a Instituto Mexicano del Sonido " +
                            "(Mexican Institute of Sound). The station is mostly spoken " +
                            "in Mexican Spanish, and the music it plays is " +
                            "also in Spanish.";
                    }
                case ((int)RadioStation.WestCoastClassics90sWestCoastohwhatagood):
                    {
                        return "\"Coming at you from the city of Davis -music from the days of the pager.\" " +
                            "West Coast Classics (WCC) is hosted by DJ Pooh, and plays classic West Coast hip-hop, gangsta rap, G-Funk, & golden age hip-hop.";
                    }
                case ((int)RadioStation.TheBlueArkCandcatandraggaNleanL33):
                    {
                        return ("The Blue Ark features dub and dancehall music, hosted by Lee \"Scratch\" Perry. " +
                            "The name of the station is a reference to the " +
                            "Black Ark, a studio Lee Perry founded in 1973 to record reggae and dub songs through innovative techniques");
                    }
                case ((int)RadioStation.WorldWideFMItdoesnthaveaHz90sneptuneapose):
                    {
                        return ("WorldWide FM is hosted by British-French-Swiss DJ Gilles Peterson. " +
                            "Purchase Worldwide stock at LCN-Exchange.com now!");
                    }
                case ((int)RadioStation.FlyLoFMSuperammobellabellasungawbellasungawbellasungaw):
                    {
                        return "FlyLo FM is hosted by Steve Ellison, better known as Flying Lotus. " +
                            "As its name implies, FlyLo FM plays songs performed and/or produced by Flying Lotus himself, although there are other songs on the track list.";
                    }
                case ((int)RadioStation.TheLowdown911deliveringthegoodstonq):
                    {
                        return "The Lowdown 91.1 plays funk, soul, and disco and is hosted by Pam Grier. Lowdown may also be based on KHHT Hot 92.3 FM, a well-known L.A. radio station that plays soul, funk, and oldies. Space 103.2 may also be based on Hot 92 as well since both stations play funk music.";
                    }
                case ((int)RadioStation.TheLab):
                    {
                        return ("The station's playlist is composed of music featured on the album entitled \"Welcome to Los Santos\" and is " +
                            "hosted by Doctor No and the Chemical Bro (aka Oh No and The Alchemist), who formed the Gangrene music production project.");
                    }
                case ((int)RadioStation.RadioMirrorParkTweeterat):
                    {
                        return "Radio Mirror Park is hosted by George Lewis Jr., also known as Twin Shadow. " +
                        " It plays synthpop, indietronica, " +
                        "electropop, new wave, chillwave, nu-disco, psychedelic pop, house, dance-punk, & electronic rock.";
                    }
                case ((int)RadioStation.SpaceBlows103FunkandDiscow00t0t):
                    {
                        return ("Funk & Disco: Hosted by Bootsy Collins.");
                    }
                case ((int)RadioStation.VinewoodBoulevRadio):
                    return "Vinewood Boulevard Radio is hosted by Wavves members Nate Williams and Stephen Pope.";

                case ((int)RadioStation.PUBLICANNOUNCEMENT):
                    return "Galaxy News Radio is the remnant of the pre-War Galaxy News Network. In 2277, it is run by Three Dog, who provides a commentary on the actions of the Lone Wanderer, and plays music from a selection of twenty pre-War songs. " +
                        "These songs all focus around 1940s American hits. " +
                        "This radio station plays more or less late 40s blues, pop, and some 50s rockabilly, compared to the Enclave radio who play more traditional patriotic songs.";
                default:
                    return string.Empty;
            }
        }
        #endregion
    }
}

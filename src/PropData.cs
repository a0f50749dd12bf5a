/*
 * Maps int prop hashes to display names using static tables: one per PropType category, plus a
 * broader name table. GetDictionary picks the category table, and GetProp and PickupHashToName
 * look a hash up in a single table. HashToName uses whatever category Core.Raycaster.PropType
 * reports at call time, and records the text of its latest unmatched hash in the shared static
 * lastUnknownHash. One hash can sit in several tables under different names, so the name a caller
 * gets depends on the category it asks with. All tables are static and shared by every caller in
 * the process.
 */
using GTA;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Zalnovel
{
    /// <summary>
    /// Every member is static, so the class holds no per-instance state and all callers see the
    /// same tables and the same lastUnknownHash.
    /// </summary>
    public class PropData
    {
        private const bool DEVELOPER_MODE = false;
        /// <summary>
        /// Text of the most recent hash that HashToName failed to find. It is written only when it
        /// differs from the stored text. It starts null, so the first miss always writes it.
        /// </summary>
        public static string lastUnknownHash;

        /// <summary>
        /// Both keys in this list also appear in GetPropName with names of their own, so listing a
        /// hash here does not remove it from that table.
        /// </summary>
        public static readonly List<int> BlacklistedPickups = new List<int> { 97297972, -8873588 };

        //A strange mix of Human and Machine-produced pickups. Always intended to be showable in the inventory.
        public static readonly Dictionary<int, string> WhitelistedDecorative = new Dictionary<int, string>
        {
            {1165195353, "Barber Shop Countertop"},
            {-99500382, "Park Bench"},
            {729253480, "Streetlamp"},
            {1502702711, "Construction Container"},
            {-340374416,"Beverage Pallet"},
            {-105334880, "Worn-Down Bus"},
            {-310198185, "Large Pipes"},
            {-387405094, "Large Metal Container"},
            {89948745, "Oil Can"},
        };
        //A strange mix of Human and Machine-produced pickups. Always intended to be showable in the inventory.
        public static readonly Dictionary<int, string> WhitelistedSalvagable = new Dictionary<int, string>
        {
            {2063962179, "Baggage Carrier"},
            {-1413947866, "Cardboard"},
            {553894136, "Cardboard"},
            {882180120, "Scrap Metal Panel"},
            {1460133198, "Fence Panel (Wooden)"},
            {826023884, "Worn Down Metal Chair"},
            {-580107888, "Broken Down Cardboard"},
            {-940719073, "Scrap Metal Fence"},
            {1185366416, "Scrap Metal Fence"},
            {1916672189, "Scrap Metal Fence"},
            {-1894591898, "Scrap Metal Fence"},
            {-1505729683, "Scrap Metal"},
            {-2021659595, "Sofa"},
            {344662182, "Trash Can"},
            {704797648, "Cacti"},
            {-1317098115, "Bench"},
            {-2096130282, "Ladder"},
            {2069078066,"Tire Stack"},
            {-1322592273,"Cart of Beverages"},
            {1975077032,"Dilapidated Chair"},
            {-956123246,"Fire Hose"},
            {2017293393, "Recliner"},
            {-741944541, "Patio Chair"},
            {-380698483, "Patio Table"},  
            {1434516869, "Dilapidated Car"},
            {-678415125, "FOR SALE"},
            {525667351, "Lawn Chair"},
            {741629727, "Broken Down Shipping Box"},
            {-130812911, "Discarded Meteorite"},
            {1562403901, "Wooden Propeller"},
            {200846641, "Fire Hydrant"},
            {977439937, "Wall Lamp"},
            {-994492850,"Concrete Rod"},
            {1343261146,"Wooden Pallets"},         
            {1457658556,"Wall Lamp"},
            {-1211968443, "Scrapped Boxes"},
            {575699050, "Rotting Car Seat"},
            {-1919073083, "Tire A"},
            {-100540097, "Rotting Wooden Fence"},
            {1047645690, "Wooden Pallet"},
            {740895081, "Rotting Wooden Pallet"},
            {-316280517, "Scrap Metal Sheet"},
            {-148960916, "Wooden Fence Corner"},
            {1904768135, "Wooden Fence"},
            {134794675, "Dilapidated Bike"},
        };

        /// <summary>
        /// The table for PropType.Interact, reached through GetProp and GetDictionary. Both of its
        /// keys also appear in GetPropName, where the names happen to match.
        /// </summary>
        public static readonly Dictionary<int, string> WhitelistedInteractables = new Dictionary<int, string>
        {
            {904554844, "Workbench"},
            {2057223314, "Radio"}
        };

        /// <summary>
        /// The table for PropType.Drink. Its single key also appears in GetPropName under the same
        /// name, so either lookup gives the same text.
        /// </summary>
        public static readonly Dictionary<int, string> WhitelistedDrinks = new Dictionary<int, string>
        {
            {-170500011, "Coffee Maker" }
        };
        /// <summary>
        /// The table for PropType.RobcoTerminal. Both keys also appear in GetPropName, where one is
        /// named identically and the other likewise.
        /// </summary>
        public static readonly Dictionary<int, string> WhitelistedRobcoTerminals = new Dictionary<int, string>
        {
            {-870868698, "ATM Machine"},
            {1281992692, "Payphone"}
        };

        /// <summary>
        /// The table for PropType.Container, and the largest category table. Several names repeat
        /// under different keys, so a name does not identify one hash; the tables only support
        /// hash-to-name lookups. A key here can carry a different name elsewhere: 1120812170 is
        /// named one thing here and "Dilapidated Truck" in GetPropName.
        /// </summary>
        public static readonly Dictionary<int, string> WhitelistedContainers = new Dictionary<int, string>
        {
            {-1069975900, "Blue Plastic Keg"},
            {354284193,"Twin Mailbox"},
            {525712796,"Box"},
            {1248317080, "Tool Chest"},
            {1067874014,"Shipping Container"},
            {-915224107,"Dilapidated Truck"},
            {1120812170, "Dilapidated Van"},
            {-2007495856, "Electric Box"},
            {977744387, "Grill" },
            {1388308576,"White Trashbag"},
            {1614656839,"Blue Trashcan"},
            {-830216854, "Mailbox"},
            {-1426008804,"Trashcan"},
            {897494494, "White Trashbag"},
            {917457845, "Resume & Reality Check"},
            {1363150739, "U.S. Post, Los Santos"},
            {1437508529, "Trashcan"},
            {1211559620, "Daily Rag"},
            {-1186769817, "LS24"},
            {-1322183878, "Construction Crate"},
            {-1415300092, "Shipping Box (Small)"},
            {306579620, "Dresser"},
            {666561306, "Dumpster"},
            {1265521483, "Keg (Metal)"},
            {650320113,"Keg (Wooden)"},
            {-1340926540, "Large Dumpster"},
            {-1738103333, "Oil Can"}, 
            {-328261803, "Shipping Container"},
            {-530673848, "Potted Plant"},
            {1329570871, "Trashcan"},
            {1902790395, "Valet Parking"},
            {73774428, "Cigarettes"},
            {1011250084, "Guitar Amp"},
            {-228596739, "Trashcan"},
            {-756152956, "Las Mentiras"},
            {720581693, "Daily Rag"},
            {600967813, "Trashbag"},
            {-1096777189, "Recycling Bin"},
            {-58485588, "Dumpster"},
            {1735046030,"Worn Down Shipping Box" },
            {1948359883,"Trashbag"},
            {856312526,"Box" },
            {1098827230, "Trashbag"},
            {218085040,"Dumpster"},
            {-52732303,"Box" },
            {-468629664,"Trashcan" },
            {-1712220001,"Box"},
            {-856584171,"Pizza Box"},
        };


        //Items in this list, for the most part, have a sort of "stackable" type behavior. Pizza boxes, scraps...
        public static readonly Dictionary<int, string> WhitelistedCarriableLoot = new Dictionary<int, string>
        {
            {1085274000,"Pizza Box | Empty"},
            {1146109585,"Pisswasser 32oz"},
            {1, "Scraps" },
            {1467525553,"Pistol"},
            {-435372404, "Baseball Cap"},
            {-1624416230, "Sunglasses"},
            {1071807406, "Foldup Chair" },
            {1451528099, "Pisswasser 20oz"},
            {512062897, "Butterfly Garden Decor"},
            {-672016228, "Propane (1500 oz)"},
            {-597454856, "Paint Can: Red"},
            {-276344022, "Handheld Oil Can"},
            {1172836182, "Bottle of Barracho"},
            {-1992580192, "Tire"},
            {273925117, "Assault Rifle"},
            {-799414023,"Coffee Mug" },
            {1967980783,"Burger Shot Burger" },
            {1971657777, "Paper Towel Roll"},
            {-1244923879, "Tumbler (Nuka-Cola)"},
            {-1694087371, "Tire (Stabil'X)"},
            {809669486,"Lawn Fisherman Gnome"},
            {1004070522, "Computer Monitor (CRT)"},
            {1270590574,"Propane 13kg"},
            {1948561556, "Calculator"},
            {1146022803,"Business Phone"},
            {-534360227,"Traffic Cone"},
            {-13720938,"Bucket"},
            {678958360,"First Aid"},
            {-718674754, "Container of Barracho"},
            {1124868331, "Ashtray"},
            {390870628,"Cacti (~y~Ingredient~s~)"},
            {548760764,"CCTV"},
            {-1758446314, "Fire Bell"},
            {566090194, "Cluckin' Bell Sandwich"},
            {-961781516, "Burger Wrapping"},
            {1013430847,"Sticky Fingers"},
            {-598185919, "Grande Red-Eye"},
            {-1898057898, "Turkey Leg"},
            {330240957, "VCR"},
            {2139379968, "Barbell"},
            {2047842025,"Pair of Aviators" },
            {-1139842859,"Love Letter (Read-NYI)"},
            {78540130, "Air Hockey Paddle"},
            {1627778316,"eCola Standing Sign" },
            {833463360,"eCola" },
            {826654690,"Up-n-Atom" },
            {-942946224,"Cluckin' Bell Soda" },
            {-1508373229,"Orang-O-Tang" },
            {-1703831183,"eCola Soda Can" },
            {-1599364663,"Burger Shot Bag" },
            {-1223995600,"Sprunk Can" },
            {-1217150239,"Not-So-Subtle 40oz" },
        };

        /// <summary>
        /// The broad hash-to-name table, which belongs to no PropType and so must be indexed
        /// directly. Its names can differ from the category tables for the same key; for example,
        /// 89948745 reads "Oil Barrel" here but "Oil Can" in WhitelistedDecorative. Collection
        /// initializers call Add, so listing one key twice in any table throws while the class
        /// initializes, and every static member of the class then becomes unusable.
        /// </summary>
        public static readonly Dictionary<int, string> GetPropName = new Dictionary<int, string>
        {
            {  273925117, "Assault Rifle" },
            { -663886409, "Bollard" },
            {  427392416, "Tats Magazine" },
            {  607684038, "Old Rotting Chair" },
            { 2040839490, "Plastic Chair" },
            {-1380074092, "Metal Table Lamp" },
            { 1331928335, "?" },
            {  674352808, "Stereo Speaker" },
            { -170500011, "Coffee Maker" },
            { -100540097, "Red Wooden Fence Panel" },
            {   89948745, "Oil Barrel" },
            {  740895081, "Pallet" },
            { -534360227, "Traffic Cone" },
            { 1072616162, "Construction Sign" },
            { -143315610, "Police Barricade" },
            {-1601152168, "Box Roller" },
            { 1120812170, "Dilapidated Truck" },
            {  306579620, "Dresser" },
            { 1103738692, "Lawn Chair" },
            { -555690024, "Sturdy LAN Table" },
            {  386059801, "Outdoor Plastic Table" },
            {  525667351, "Tan Outdoor Chair" },
            { 1629405282, "Picnic Umbrella" },
            {-1188479578, "Satellite Dish" },
            {-1951226014, "Cinderblock Pallet" },
            { -500221685, "Cement Pourer" },
            { 1430257647, "Wagon" },
            { 1899123601, "Cement Pallet" },
            {-1322592273, "Warehouse Cart" },
            {  666561306, "Dumpster" },
            { 1975077032, " Old Lounge Chair" },
            { -340374416, "Beverage Pallet" },
            { 1265521483, "Metal Keg | 'STB'" },
            { -333412971, "eCola Umbrella" },
            {  -380698483, "Lawn Table" },
            {650320113, "Wooden Keg" },
            { 1434516869, "Dilapidated Car" },
            {1502702711, "Construction Container" },
            {-1322183878, "Wooden Crate" },
            {-105334880, "Dilapidated Bus" },
            {-310198185, "Large Cement Pipe" },
            {1948359883, "Gray Trash Bag" },
            { 344662182, "Yellow Trash Barrel" },
            {-1415300092, "Fragile Shipping Box" },
            {-1519583462, "Metal Makeshift Wall" },
            { -940719073, " Metal Makeshift Wall" },
            {-1894591898, "Metal Makeshift Wall" },
            { 1159289407, "Metal Makeshift Wall" },
            { 1890640474, "Oil Tank" },
            { 1281992692, "Payphone" },
            { -903362261, "Concrete Pole" },
            {   97297972, "Ammu-Nation: Left Door" },
            {  -8873588, "Ammu-Nation: Right Door" },
            { -727843691, "Trailer Park Satellite" },
            {-1393761711, "Trailer Park Ventilation System" },
            {-1782242710, "Wasteland Dog Survival Kit" },
            { 1457658556, "Obnoxious Lamp" },
            {  -13720938, "Bucket" },
            {-1855416667, "Flat Rake" },
            {  437354449, "Low-Quality Bench" },
            { -870868698, "ATM Machine" },
            {  390870628, "Cacti" },
            { -994492850, "Concrete Pole" },
            { 1614656839, "Blue Trashcan" },
            {  548760764, "CCTV Camera" },
            { -956123246, "Fire Hose Container" },
            {-1317098115, "Semi-Respectable Bench" },
            {  678958360, "First Aid" },
            {  917457845, " Daily Newspaper" },
            {-1895279849, "Overhead Inverse-Bowl Lamp" },
            {-1874162628, "Semi-Respectable Lamp" },
            { 1363150739, "Mailbox | United States Post" },
            {-1765048490, "Sheriff's Door" },
            { 1158960338, "Phone Booth Payphone" },
            {-915224107,  "Dilapidated Pickup Truck" },
            { 2078243314, "Fruit Basket" },
            {  -530673848, "Potted Plant" },
            {-1685705098, "Dilapidated Boat" },
            {-1694087371, "Tire | Stabil'X" },
            {-1841495633, "Otherwise Respectable Bench" },
            {  704797648, "Cactus" },
            {-1025550056, "Home Satellite Dish" },
            { 1035808898, "Inverse Overhead Bowl Lamp" },
            {-1738103333, "Oil Barrel" },
            {-1413947866, "Broken Down Box" },
            {  -316280517, "Scrap Metal" },
            { 1916672189, "Scrap Metal Wall" },
            {-1211968443, "Shipping Box-ception" },
            {-2129526670, "Flammable Gas Container" },
            {-1069975900, "Blue Plastic Barrel" },
            { 1627778316, "eCola: 'Deliciously infectious!'" },
            { -156403936, "Lightbulb" },
            { 1904768135, "Fence" },
            {-1572767351, "Sweet Outdoor Standing Lamp" },
            { -938090847, "Cacti" },
            { -759499797, "Cacti" },
            { -845118873, "Super-obnoxious Dome Lamp" },
            { -2021659595, "Dilapidated Sofa" },
            {-1191427964, "Potted Plant" },
            {  902408500, "Dilapidated Bike" },
            {  553894136, "Moldy Shipping Box" },
            { 1460133198, "Wooden Panel" },
            { -813556366, "Overhead Square Fluorescent" },
            {  -672016228, "Generic Propane | 1500 oz" },
            { 1626425496, "Broken Down Shipping Boxes" },
            { 2057223314, "Radio" },
            {  291348133, "Green Foldup Chair" },
            { 1071807406, "Blue Foldup Chair" },
            {-1992580192, "Large Tire" },
            {-1572018818, "Picnic Table" },
            { 1962326206, "Pallet of Cement" },
            { 1861370687, "Processed Wooden Rods" },
            {-1152075764, "Raw Wooden Rods" },
            { 1786752042, "Empty Bucket of Turpentine" },
            { 1133730678, "Metal Wheelbarrow" },
            {-1095320058, "Shovel" },
            { 1152297372, "BRUTE Trailer" },
            {  741629727, "Trashed Shipping Box" },
            { -226179982, "Wooden Fence" },
            {2069078066, "Tire" },
            { -519102073, "Wooden Fence" },
            {1709954128, "Rooftop Airconditioning Unit" },
            { -861422469, "Mail Collection Box" },
            {  309266674, "Bookshelf" },
            {  146905321, "Lawn Chair" },
            {-1505729683, "Scrap Metal" },
            {-1748303324, "Dilapidated Red Car" },
            { 1316995584, "Stepstool" },
            { 1395334609, "Red Shopping Cart" },
            {  200219607, "Streetlamp" },
            { -896997473, "Vehicle Remnants" },
            {-1919073083, "Tire" },
            {  211799305, "Forgotten Car Door" },
            {  600967813, "Oddly Reflective Trash Bag" },
            {-1850623408, "Fortified Wall Piece" },
            { 2017293393, "Lounge Chair" },
            {  809669486, "Fisherman Gnome" },
            { -130812911, "Plastic Trashbin" },
            {-1636670283, "Foliage" },
            {-1094431857, "Electrical Shed" },
            {  -67906175, "Indoor Potted Plant" },
            {-1438964996, "Shipping Box" },
            {  132494565, "'Sprunk' Advertisement Sign" },
            {  303280717, "Cash Register" },
            {-1023683840, "Styling Gel" },
            {-1133354853, "Deep Condition Spray" },
            {-1515174995, "Shave Foam" },
            {  462203053, "Candy Dispensers" },
            { -435919116, "Television (Vault 42)" },
            { 1165195353, "The Entire Shelf At Once" },
            { -799414023, "Coffee Mug" },
            {  356462018, " Backwoods Microwave" },
            {  286298615, "Brush" },
            {  795984016, "Shampoo" },
            {  202070568, "Shave Foam" },
            { 1971657777, "Papertowel Roll" },
            { 1785922871, "Fax Machine" },
            {-1004588353, "Bomb" },
            {  866394777, "Paper Box" },
            {-2140074399, "First Aid Kit." },
            {-329415894, "Nasty Plastic Trashcan" },
            {  740404217, "Rotating Stool" },
            {-742198632, "Watercooler" },
            { 2064599526, "Sleek Wooden Chair" },
            {  725259233, "Semi-respectable Woven Chair" },
            {  764848282, "Uncomfortable Chair" },
            {-1885111468, "KRK Shelf Speaker" },
            {  305924745, "Obnoxious Light Rod" },
            {  -38797076, "San Andreas LOTTO" },
            {-1816283392, "Lotto Card Rack" },
            {  459560200, "Target Mug /w Cigars" },
            {-1575601093, "P's & Q's" },
            {  663958207, "Two full racks of Candy" },
            {-2081577774, "EGOCHASER Candy Bar" },
            { 1228376703, "METEORITE Candy Bar" },
            { -802238381, "The entire rack of fruit" },
            {  -54719154, "The entire condiment rack" },
            { 1421582485, "Ring donuts" },
            { 1437777724, "24/7 Label" },
            { 2074059204, "Wooden Rod" },
            {  816905720, "Lawn Picnic Set" },
            { -272361894, "Portable Shop" },
            { 1366469466, "Rooftop AC" },
            { 1047645690, " Blue Wooden Pallet" },
            { 2063962179, "Rolling Metal Thing" },
            {  962420079, " Little Lamp" },
            { -686494084, "Electrical Box" },
            { -678415125, "FOR SALE Sign" },
            {  354284193, "Twin Mailboxes" },
            {-1679199186, "Air Hockey" },
            { 1437508529, "Trashcan" },
            {  410964433, "ICE CREAM" },
            {-1991361770, "QUB3D" },
            { 1488589320, "Character Designer" },
            {  715767402, "Post-Cards: Vinewood" },
            { -206337278, "Beach-Ball Box" },
            { 1091305086, "Boogie Boards" },
            { 1129053052, "Beefy Bills Burger Bar" },
            {  727229237, "Large Cactus" },
            {-1487498162, "Standing LIFE RING" },
            {  833463360, "eCola: 32oz" },
            {-1508373229, "Orang-O-Tang" },
            {-1223995600, "Discared Sprunk Can" },
            {  122721624, "Flattened Shipping Box" },
            { -942946224, "Cluckin' Bell Medium Soda" },
            {  -96647174, "Multi-input Recycling Bin" },
            {  234941195, "Beach Trashcan" },
            {  826654690, "Up'n'Atom Medium Soda" },
            { -115771139, "Recycling Container" },
            { -403891623, "Boardwalk Bench" },
            { 1735046030, "Dampened Shipping Box" },
            {-1581502570, "Chihuahua Hot Dogs" },
            {  729253480, "Boardwalk Lamp" },
            { 1380570124, "Lamp" },
            { -509973344, "Decoy First-Aid Kit" },
            {-1838026394, "Large Cactus" },
            {  -67299122, "'A Freaking Sign'" },
            { -904499161, "Shrubbery" },
            {  326972916, "Beachside Area Lamp" },
            {  702880916, "Big Circular Plant Bowl" },
            { -199904194, "Great Pot | Shitty Plant" },
            { 1186047406, "Sea Telescope" },
            {  -97646180, "Weird Fire Hydrant" },
            { -206690185, "Large Green Dumpster" },
            { 765541575, "Construction Blocker" },
            { 2126419969, "Deck Stain and Turpentine" },
            {  -30528554, "Ornate Boardwalk Lamp" },
            {  -58485588, "Dumpster" },
            {-1521264200, "Decent Patio Chair" },
            {  -40724548, "Decent Patio Table" },
            {-1822851821, "Suspended Foliage" },
            { -153364983, "Garden Wall Lamp" },
            { -200410159, "Bright Area Lamp" },
            {-1235256368, "Decent Patio Chair" },
            {  509106503, "Decent Patio Table" },
            {-1758446314, "Fire Alarm Bell" },
            {-1830793175, "Small Trashbin" },
            {  336917068, "Mediocre Standing Plant" },
            { 1114264700, "Sprunk Vending Machine" },
            {  992069095, "eCola Vending Machine" },
            {  887694239, "Technician Toolkit" },
            { -524841151, "PRO LAPS Socks Shipment" },
            {-1865248041, "Boardwalk Tattoo Samples" },
            { -654402915, "CANDYBOX Vending Machine" },
            { 1125459709, "'PIERCING' Sign" },
            {  826023884, "Worn Down Metal Chair" },
            {  659046336, "Boardwalk Tattoo Samples" },
            { 1544902921, "'TATTOOS' Sign" },
            {  896142247, "'Pizza Cheese Slice | $1.99'" },
            { 1973320977, "Sunglasses Display" },
            { 2082302221, "Pallet of Paint" },
            { 1722447695, "Ladder" },
            { -382013683, "Standard Picnic Table" },
            {-1186769817, "LS24 Newspaper" },
            { -785038521, "'Natural Smoothies' Sign" },
            {-1306547744, "Mounted LIFE RING" }
        }; //Update for each new prop
        /// <summary>
        /// Returns fixed text for exactly two hashes and string.Empty for every other hash, so an
        /// empty result simply means there is no text for that hash.
        /// </summary>
        public static string GetString(int hash) {
            switch (hash)
            {
                // Each \n starts a new line when the text is shown, so the spaced \n sequences
                // produce blank lines between the first sentence and the two trailing lines.
                case 1948561556: return "This calculates!\n \n \n Scrap Metal\nElectronics";
                // Key 1 is also the key of an entry in WhitelistedCarriableLoot, so this text
                // pairs with that loot entry whenever both lookups use the same hash.
                case 1:
                    return ".";
            }
            return string.Empty;
        }
        /// <summary>
        /// Looks hash up in the table for type. On a miss, TryGetValue leaves the out value null,
        /// so an unknown hash in a handled category returns null. "Unknown!" comes back only for a
        /// PropType that none of the seven cases handles. For example, GetProp(2057223314,
        /// PropType.Interact) gives "Radio", while the same hash with PropType.Drink gives null.
        /// </summary>
        public static string GetProp(int hash, PropType type)
        {
            switch (type)
            {
                case PropType.Container:
                    // Each case declares its own variable because all switch sections share one
                    // scope in C#, so reusing the name ret would not compile.
                    string ret;
                    WhitelistedContainers.TryGetValue(hash, out ret);
                    return ret; 
                case PropType.Pickup:
                    string ret2;
                    WhitelistedCarriableLoot.TryGetValue(hash, out ret2);
                    return ret2;
                case PropType.Interact:
                    string ret3;
                    WhitelistedInteractables.TryGetValue(hash, out ret3);
                    return ret3;
                case PropType.SalvagableOnly:
                    string ret4;
                    WhitelistedSalvagable.TryGetValue(hash, out ret4);
                    return ret4;
                case PropType.DecorativeOnly:
                    string ret5;
                    WhitelistedDecorative.TryGetValue(hash, out ret5);
                    return ret5;
                case PropType.RobcoTerminal:
                    string ret6;
                    WhitelistedRobcoTerminals.TryGetValue(hash, out ret6);
                    return ret6;
                case PropType.Drink:
                    string ret7;
                    WhitelistedDrinks.TryGetValue(hash, out ret7);
                    return ret7;
            }
            // Reached only when type matches no case. Unlike GetDictionary, which falls back to
            // the loot table, no table is searched here.
            return "Unknown!";
        }

        /// <summary>
        /// Returns the static table object itself, not a copy, so any entry a caller adds or
        /// removes changes every later lookup through GetProp, HashToName and PickupHashToName.
        /// </summary>
        public static Dictionary<int, string> GetDictionary(PropType type)
        {
            switch (type)
            {
                case PropType.Container:
                    return WhitelistedContainers;
                case PropType.Interact:
                    return WhitelistedInteractables;
                case PropType.Pickup:
                    return WhitelistedCarriableLoot;
                case PropType.SalvagableOnly:
                    return WhitelistedSalvagable;
                case PropType.DecorativeOnly:
                    return WhitelistedDecorative;
                case PropType.RobcoTerminal:
                    return WhitelistedRobcoTerminals;
                case PropType.Drink:
                    return WhitelistedDrinks;

            }
            // The fallback for any PropType without a case, so HashToName still searches a table,
            // this loot table, whatever category the raycaster reports.
            return WhitelistedCarriableLoot;
        }

        public static bool gotten = false;
        private static void CopyToClipboard()
        {

        }

        private static void AutomaticPropHashToClipboard()
        {

        }
        /// <summary>
        /// Always searches the carriable-loot table, regardless of the raycaster's current
        /// category. It returns "??" on a miss instead of null and, unlike HashToName, leaves
        /// lastUnknownHash untouched.
        /// </summary>
        public static string PickupHashToName(int hash)
        {
            // TryGetValue always overwrites this initial value, with null on a miss, which is why
            // the miss path returns a literal rather than this variable.
            string returned = "";
            if (GetDictionary(PropType.Pickup).TryGetValue(hash,out returned)) {
                return returned;
            }

            return "??";
        }

        /// <summary>
        /// Searches the table for Core.Raycaster.PropType as it stands at call time, so one hash
        /// can resolve in one category and miss in another. On a miss it returns "Unknown Item".
        /// </summary>
        public static string HashToName(int hash)
        {
            string returned="";
           
           // A match returns at once, and lastUnknownHash keeps whatever it held from earlier
           // misses.
           if(GetDictionary(Core.Raycaster.PropType).TryGetValue(hash, out returned)) {
                return returned;
            } else
            if (lastUnknownHash != hash.ToString())
            {
                lastUnknownHash = hash.ToString();
                if (lastUnknownHash == "")
                {
                    lastUnknownHash = "empty";
                }
               
            }
            // Returned on every miss, whether or not lastUnknownHash changed, so callers can't
            // tell from the result alone whether the miss was new.
            return "Unknown Item";
        }
    }
}

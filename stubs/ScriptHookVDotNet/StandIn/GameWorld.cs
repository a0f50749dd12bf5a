// Stand-in for the game's scripting API (not the real library): the in-memory world behind it,
// and the small control surface a host and tests drive it through.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GTA.Math;

namespace GTA.StandIn
{
    internal enum ModelKind
    {
        Prop,
        Weapon,
        Human,
        Animal,
        Car,
        Bike,
        Bicycle,
        Quadbike,
        Boat,
        Helicopter,
        Plane,
        Train,
    }

    /// <summary>
    /// The world's state: entities, the player, time, relationship groups, blips, cameras, radio,
    /// screen effects, the current frame's draw list and the event log.
    /// </summary>
    public static class GameWorld
    {
        public const int FrameTimeMs = 33;
        /// <summary>The UI canvas that drawing uses; the screen resolution native gives the real screen's size.</summary>
        public const int ScreenWidth = 1280;
        public const int ScreenHeight = 720;

        /// <summary>The player's relationship group, the hash the mod's Relation.Player holds.</summary>
        public const int PlayerGroup = 1862763509;
        /// <summary>The group ambient peds start in (the mod's debug names call it "ambient").</summary>
        public const int AmbientGroup = 1191392768;

        /// <summary>
        /// The game groups its ped data starts some models in, by model hash: a cop
        /// (s_m_y_cop_01) in COP, a Ballas member (g_m_y_ballaorig_01) in AMBIENT_GANG_BALLAS.
        /// Other peds start in the ambient group.
        /// </summary>
        static readonly Dictionary<int, int> modelGroups = new Dictionary<int, int>
        {
            { 1581098148, -1533126372 },
            { 588969535, -1033021910 },
        };

        const int PlayerModelHash = 0x0D7114C9;

        /// <summary>Every event as one line: notifications, subtitles, sounds, speech, screen
        /// effects, explosions, entities created/deleted/killed, relationships, money, wanted
        /// level, radio. Without a subscriber the line is written to the console.</summary>
        public static event Action<string> Event;

        public static readonly List<string> Log = new List<string>();

        internal static Random Random = new Random(1);
        internal static readonly List<Entity> entities = new List<Entity>();
        internal static readonly List<Blip> blips = new List<Blip>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly List<DrawItem> drawList = new List<DrawItem>();
        internal static readonly HashSet<HudComponent> hiddenHud = new HashSet<HudComponent>();
        internal static readonly Dictionary<int, string> groups = new Dictionary<int, string>();
        internal static readonly Dictionary<long, Relationship> relationships = new Dictionary<long, Relationship>();
        internal static readonly Dictionary<int, ModelKind> registeredModels = new Dictionary<int, ModelKind>();
        internal static readonly Dictionary<string, int> screenEffects = new Dictionary<string, int>();
        internal static readonly Dictionary<string, int> unhandledNatives = new Dictionary<string, int>();
        internal static readonly List<string> nativeCalls = new List<string>();

        static int nextHandle;
        static int nextBlipHandle;
        internal static int blipCursor;

        public static Player Player { get; private set; }
        public static IReadOnlyList<Entity> Entities { get { return entities; } }
        public static IReadOnlyList<Blip> Blips { get { return blips; } }
        /// <summary>What the current (last ticked) frame drew, in drawing order.</summary>
        public static IReadOnlyList<DrawItem> DrawList { get { return drawList; } }
        public static IEnumerable<HudComponent> HiddenHudComponents { get { return hiddenHud; } }
        public static IEnumerable<string> ActiveScreenEffects { get { return screenEffects.Keys; } }
        /// <summary>Natives the world has no handler for, with how often each was called.</summary>
        public static IReadOnlyDictionary<string, int> UnhandledNatives { get { return unhandledNatives; } }
        /// <summary>Every native called during the current frame, as "NAME(args)".</summary>
        public static IReadOnlyList<string> NativeCalls { get { return nativeCalls; } }

        public static int GameTime { get; internal set; }
        public static int FrameCount { get; private set; }
        public static float TimeScale { get; internal set; }
        public static bool Nightvision { get; internal set; }
        public static bool CursorShown { get; internal set; }
        public static Blip Waypoint { get; private set; }
        public static Camera RenderingCamera { get; internal set; }

        /// <summary>How far in front of the player the gameplay camera's aim meets the ground.</summary>
        public static float AimDistance { get; set; }
        /// <summary>The gameplay camera's yaw away from the player's heading, in degrees.</summary>
        public static float CameraRelativeHeading { get; internal set; }
        public static string CameraShake { get; internal set; }

        public static int RadioStation { get; internal set; }
        public static int RadioStationCount { get { return 20; } }
        public static bool MobileRadioOn { get; internal set; }
        public static bool RadioUserControl { get; internal set; }

        static GameWorld()
        {
            Reset();
        }

        /// <summary>
        /// An empty flat world (ground at z = 0) holding only the player, standing at the origin
        /// facing +Y with a pistol.
        /// </summary>
        public static void Reset()
        {
            Random = new Random(1);
            entities.Clear();
            blips.Clear();
            cameras.Clear();
            drawList.Clear();
            hiddenHud.Clear();
            groups.Clear();
            relationships.Clear();
            registeredModels.Clear();
            screenEffects.Clear();
            unhandledNatives.Clear();
            nativeCalls.Clear();
            Log.Clear();
            Input.Reset();
            nextHandle = 1;
            nextBlipHandle = 1;
            blipCursor = 0;
            GameTime = 0;
            FrameCount = 0;
            TimeScale = 1f;
            Nightvision = false;
            CursorShown = false;
            Waypoint = null;
            RenderingCamera = null;
            AimDistance = 4f;
            CameraRelativeHeading = 0f;
            CameraShake = null;
            RadioStation = 0;
            MobileRadioOn = false;
            RadioUserControl = true;

            groups[PlayerGroup] = "Player";
            groups[AmbientGroup] = "Ambient";
            groups[-1533126372] = "COP";
            groups[-1033021910] = "AMBIENT_GANG_BALLAS";
            registeredModels[PlayerModelHash] = ModelKind.Human;

            Ped character = new Ped(nextHandle++, new Model(PlayerModelHash), Vector3.Zero, 0f);
            character.RelationshipGroup = PlayerGroup;
            character.Weapons.Give(WeaponHash.Pistol, 120, true, true);
            entities.Add(character);
            Player = new Player(character);
        }

        public static Ped CreatePed(Model model, Vector3 position, float heading = 0f, bool dead = false)
        {
            if (!IsPedModel(model.Hash))
            {
                registeredModels[model.Hash] = ModelKind.Human;
            }
            Ped ped = new Ped(nextHandle++, model, position, heading);
            ped.RelationshipGroup = modelGroups.ContainsKey(model.Hash) ? modelGroups[model.Hash] : AmbientGroup;
            Add(ped);
            if (dead)
            {
                ped.Kill();
            }
            return ped;
        }

        public static Vehicle CreateVehicle(Model model, Vector3 position, float heading = 0f)
        {
            if (!IsVehicleKind(KindOf(model.Hash)))
            {
                registeredModels[model.Hash] = ModelKind.Car;
            }
            Vehicle vehicle = new Vehicle(nextHandle++, model, position, heading);
            Add(vehicle);
            return vehicle;
        }

        public static Prop CreateProp(Model model, Vector3 position, float heading = 0f)
        {
            Prop prop = new Prop(nextHandle++, model, position, heading);
            Add(prop);
            return prop;
        }

        static void Add(Entity entity)
        {
            entities.Add(entity);
            Record("created " + Name(entity) + " at " + Format(entity.Position));
        }

        /// <summary>
        /// A model from a host's text: a member name of PedHash, VehicleHash or WeaponHash, or a
        /// number (signed or unsigned 32-bit).
        /// </summary>
        public static Model ParseModel(string text)
        {
            int signed;
            uint unsigned;
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out signed))
            {
                return new Model(signed);
            }
            if (uint.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out unsigned))
            {
                return new Model(unchecked((int)unsigned));
            }
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) && uint.TryParse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out unsigned))
            {
                return new Model(unchecked((int)unsigned));
            }
            PedHash ped;
            if (Enum.TryParse(text, true, out ped) && Enum.IsDefined(typeof(PedHash), ped))
            {
                return new Model(ped);
            }
            VehicleHash vehicle;
            if (Enum.TryParse(text, true, out vehicle) && Enum.IsDefined(typeof(VehicleHash), vehicle))
            {
                return vehicle;
            }
            WeaponHash weapon;
            if (Enum.TryParse(text, true, out weapon) && Enum.IsDefined(typeof(WeaponHash), weapon))
            {
                return new Model(unchecked((int)weapon));
            }
            throw new ArgumentException("Unknown model: " + text);
        }

        public static void SetPlayerPosition(Vector3 position, float heading)
        {
            Ped character = Player.Character;
            if (character.CurrentVehicle != null)
            {
                character.LeaveVehicleNow();
            }
            character.Position = position;
            character.Heading = heading;
        }

        /// <summary>Places the map waypoint (a blip of info type 4) on the ground at x, y.</summary>
        public static void SetWaypoint(float x, float y)
        {
            ClearWaypoint();
            Waypoint = AddBlip(new Vector3(x, y, 0f), 4);
        }

        public static void ClearWaypoint()
        {
            if (Waypoint != null)
            {
                Waypoint.Remove();
                Waypoint = null;
            }
        }

        public static bool IsSneaking(Ped ped)
        {
            return ped.Sneaking;
        }

        public static void SetSneaking(Ped ped, bool sneaking)
        {
            ped.Sneaking = sneaking;
        }

        /// <summary>
        /// Starts the next frame: the last frame's draw list, cursor and hidden HUD are cleared,
        /// game time moves on by the frame time times the time scale, then every entity's task
        /// and motion advance by one step. Controls set since the last frame apply to this one.
        /// </summary>
        public static void AdvanceFrame()
        {
            FrameCount++;
            drawList.Clear();
            hiddenHud.Clear();
            nativeCalls.Clear();
            CursorShown = false;
            GameTime += (int)System.Math.Round(FrameTimeMs * TimeScale);

            foreach (string effect in screenEffects.Where(e => e.Value > 0 && e.Value <= GameTime).Select(e => e.Key).ToList())
            {
                screenEffects.Remove(effect);
                Record("screen effect ended: " + effect);
            }
            foreach (Vehicle vehicle in entities.OfType<Vehicle>())
            {
                vehicle.LastSpeed = 0f;
            }
            foreach (Entity entity in entities.ToList())
            {
                if (entity.Exists())
                {
                    entity.Step(TimeScale);
                }
            }
        }

        /// <summary>One line describing an entity, for a host's world listing.</summary>
        public static string Describe(Entity entity)
        {
            string line = Name(entity) + " at " + Format(entity.Position) + " heading " + ((int)entity.Heading)
                + (entity.Rotation.X != 0f || entity.Rotation.Y != 0f ? " rotation " + Format(entity.Rotation) : "")
                + " health " + entity.Health + "/" + entity.MaxHealth + (entity.IsDead ? " dead" : "");
            Ped ped = entity as Ped;
            if (ped != null)
            {
                line += " group " + GroupName(ped.RelationshipGroup) + " task " + ped.Task.Describe();
                if (ped.CurrentVehicle != null)
                {
                    line += " in " + Name(ped.CurrentVehicle);
                }
                if (ped.Weapons.Current.Hash != WeaponHash.Unarmed)
                {
                    line += " weapon " + ped.Weapons.Current.Hash + " " + ped.Weapons.Current.AmmoInClip + "/" + ped.Weapons.Current.Ammo;
                }
            }
            if (entity.IsInvincible)
            {
                line += " invincible";
            }
            if (entity.FreezePosition)
            {
                line += " frozen";
            }
            if (entity.Alpha != 255)
            {
                line += " alpha " + entity.Alpha;
            }
            return line;
        }

        /// <summary>One line describing a blip, for a host's world listing.</summary>
        public static string Describe(Blip blip)
        {
            return "blip at " + Format(blip.Position) + " " + blip.Color + (blip.IsFlashing ? " flashing" : "");
        }

        /// <summary>One line describing a script camera, for a host's world listing.</summary>
        public static string Describe(Camera camera)
        {
            return "camera at " + Format(camera.Position) + " rotation " + Format(camera.Rotation)
                + " fov " + camera.FieldOfView.ToString(CultureInfo.InvariantCulture);
        }

        internal static void Record(string line)
        {
            Log.Add(line);
            Action<string> handler = Event;
            if (handler != null)
            {
                handler(line);
            }
            else
            {
                Console.WriteLine(line);
            }
        }

        internal static int NewHandle()
        {
            return nextHandle++;
        }

        internal static Blip AddBlip(Vector3 position, int infoType)
        {
            Blip blip = new Blip(nextBlipHandle++, position, infoType);
            blips.Add(blip);
            return blip;
        }

        internal static int AddGroup(string name)
        {
            // FNV-1a of the lower-cased name, so adding the same name again gives the same hash.
            uint hash = 0x811c9dc5;
            foreach (char c in name.ToLowerInvariant())
            {
                hash ^= c;
                hash = unchecked(hash * 0x01000193);
            }
            int group = unchecked((int)hash);
            groups[group] = name;
            return group;
        }

        internal static string GroupName(int group)
        {
            string name;
            return groups.TryGetValue(group, out name) ? name : group.ToString(CultureInfo.InvariantCulture);
        }

        internal static void SetRelationship(Relationship relationship, int from, int to)
        {
            long key = ((long)from << 32) | (uint)to;
            Relationship old;
            if (relationships.TryGetValue(key, out old) && old == relationship)
            {
                return;
            }
            relationships[key] = relationship;
            Record("relationship " + GroupName(from) + " -> " + GroupName(to) + ": " + relationship);
        }

        internal static ModelKind KindOf(int hash)
        {
            ModelKind kind;
            if (registeredModels.TryGetValue(hash, out kind))
            {
                return kind;
            }
            uint u = unchecked((uint)hash);
            if (Enum.IsDefined(typeof(PedHash), u))
            {
                return (PedHash)u == PedHash.Chop ? ModelKind.Animal : ModelKind.Human;
            }
            if (Enum.IsDefined(typeof(VehicleHash), u))
            {
                return ModelKind.Car;
            }
            if (Enum.IsDefined(typeof(WeaponHash), u))
            {
                return ModelKind.Weapon;
            }
            return ModelKind.Prop;
        }

        internal static bool IsPedModel(int hash)
        {
            ModelKind kind = KindOf(hash);
            return kind == ModelKind.Human || kind == ModelKind.Animal;
        }

        internal static bool IsVehicleKind(ModelKind kind)
        {
            return kind >= ModelKind.Car;
        }

        /// <summary>Width (X), length (Y) and height (Z) of a model's box, in metres.</summary>
        internal static Vector3 Dimensions(int hash)
        {
            switch (KindOf(hash))
            {
                case ModelKind.Weapon: return new Vector3(0.15f, 0.7f, 0.2f);
                case ModelKind.Human: return new Vector3(0.6f, 0.4f, 1.8f);
                case ModelKind.Animal: return new Vector3(0.4f, 1.0f, 0.8f);
                case ModelKind.Car: return new Vector3(2.0f, 4.6f, 1.5f);
                case ModelKind.Bike: return new Vector3(0.8f, 2.1f, 1.2f);
                case ModelKind.Bicycle: return new Vector3(0.6f, 1.8f, 1.1f);
                case ModelKind.Quadbike: return new Vector3(1.2f, 2.0f, 1.2f);
                case ModelKind.Boat: return new Vector3(2.5f, 7.0f, 2.0f);
                case ModelKind.Helicopter: return new Vector3(3.0f, 12.0f, 3.5f);
                case ModelKind.Plane: return new Vector3(15.0f, 15.0f, 4.0f);
                case ModelKind.Train: return new Vector3(3.0f, 20.0f, 4.0f);
                default: return new Vector3(1.0f, 1.0f, 1.0f);
            }
        }

        internal static string ModelName(int hash)
        {
            uint u = unchecked((uint)hash);
            if (hash == PlayerModelHash)
            {
                return "Player";
            }
            if (Enum.IsDefined(typeof(PedHash), u))
            {
                return ((PedHash)u).ToString();
            }
            if (Enum.IsDefined(typeof(VehicleHash), u))
            {
                return ((VehicleHash)u).ToString();
            }
            if (Enum.IsDefined(typeof(WeaponHash), u))
            {
                return ((WeaponHash)u).ToString();
            }
            return hash.ToString(CultureInfo.InvariantCulture);
        }

        internal static string Name(Entity entity)
        {
            string kind = entity is Ped ? "ped" : entity is Vehicle ? "vehicle" : "prop";
            if (entity == Player.Character)
            {
                kind = "player";
            }
            return kind + "#" + entity.Handle + " " + ModelName(entity.Model.Hash);
        }

        internal static string Format(Vector3 v)
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.X, v.Y, v.Z);
        }
    }
}

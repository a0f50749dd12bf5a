// Stand-in for the game's scripting API (not the real library): native calls. The natives whose
// answer the mod depends on are computed from the in-memory world; any other hash is accepted,
// counted in GameWorld.UnhandledNatives and answers its type's default.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GTA.Math;
using GTA.StandIn;

namespace GTA.Native
{
    /// <summary>
    /// Native names.
    /// </summary>
    public enum Hash : ulong
    {
        /// <summary>
        /// Most members are small sequential numbers rather than the game's 64-bit native hashes
        /// that the library's enum holds. A Hash therefore selects a handler only when taken from
        /// this enum by name, and a raw hash value cast to Hash usually matches no member.
        /// </summary>
        IS_CONTROL_PRESSED = 1,
        IS_CONTROL_JUST_PRESSED,
        IS_CONTROL_JUST_RELEASED = 0x50F940259D3841E6,
        IS_USING_KEYBOARD_AND_MOUSE = 4,
        GET_PLAYER_INVINCIBLE,
        HAS_ENTITY_CLEAR_LOS_TO_ENTITY,
        HAS_ENTITY_CLEAR_LOS_TO_ENTITY_IN_FRONT,
        GET_PED_STEALTH_MOVEMENT,
        IS_PED_RUNNING_MOBILE_PHONE_TASK,
        _IS_FIRST_PERSON_AIM_CAM_ACTIVE,
        GET_ENTITY_HEIGHT_ABOVE_GROUND,
        GET_ENTITY_LOD_DIST,
        SET_ENTITY_LOD_DIST,
        HAS_OBJECT_BEEN_BROKEN,
        ACTIVATE_PHYSICS,
        GET_PLAYER_RADIO_STATION_INDEX,
        SET_RADIO_TO_STATION_INDEX,
        _MAX_RADIO_STATION_INDEX,
        SET_MOBILE_RADIO_ENABLED_DURING_GAMEPLAY,
        SET_MOBILE_PHONE_RADIO_STATE,
        SET_USER_RADIO_CONTROL_ENABLED,
        GET_ACTIVE_SCREEN_RESOLUTION = 0xF1307EF624A80D87,
        WORLD3D_TO_SCREEN2D = 23,
        GET_SCREEN_COORD_FROM_WORLD_COORD,
        GET_FIRST_BLIP_INFO_ID,
        GET_NEXT_BLIP_INFO_ID,
        GET_BLIP_INFO_ID_ITERATOR,
        DOES_BLIP_EXIST,
        GET_BLIP_INFO_ID_TYPE,
        GET_BLIP_INFO_ID_COORD,
        ADD_EXPLOSION,
        _START_SCREEN_EFFECT,
        _STOP_SCREEN_EFFECT,
        _STOP_ALL_SCREEN_EFFECTS,
        END_REPLAY_EFFECTS,
        PLAY_SOUND_FRONTEND,
        PLAY_MISSION_COMPLETE_AUDIO,
        PLAY_PED_AMBIENT_SPEECH_NATIVE,
        _SHOW_CURSOR_THIS_FRAME,
        TASK_FOLLOW_NAV_MESH_TO_COORD = 0x15D3A79D4E44B913,
        TASK_VEHICLE_DRIVE_TO_COORD_LONGRANGE = 42,
        TASK_PLANE_MISSION,
        TASK_THROW_PROJECTILE,
        SET_PED_KEEP_TASK,
        SET_PED_COMBAT_ATTRIBUTES,
        SET_PED_FLEE_ATTRIBUTES,
    }

    public class InputArgument
    {
        internal InputArgument(object value)
        {
            Value = value;
        }

        internal object Value { get; set; }

        public static implicit operator InputArgument(bool value)
        {
            return new InputArgument(value);
        }

        public static implicit operator InputArgument(int value)
        {
            return new InputArgument(value);
        }

        public static implicit operator InputArgument(float value)
        {
            return new InputArgument(value);
        }

        public static implicit operator InputArgument(string value)
        {
            return new InputArgument(value);
        }

        public static implicit operator InputArgument(Entity value)
        {
            return new InputArgument(value);
        }

        public static implicit operator InputArgument(Player value)
        {
            return new InputArgument(value);
        }

        public static implicit operator InputArgument(Blip value)
        {
            return new InputArgument(value);
        }

        public override string ToString()
        {
            object v = Value;
            if (v is Entity)
            {
                return GameWorld.Name((Entity)v);
            }
            if (v is Player)
            {
                return "player";
            }
            if (v is string)
            {
                return "\"" + v + "\"";
            }
            if (v is float)
            {
                return ((float)v).ToString("0.##", CultureInfo.InvariantCulture);
            }
            return v == null ? "null" : Convert.ToString(v, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>A value the native writes back, read with GetResult.</summary>
    public class OutputArgument : InputArgument
    {
        public OutputArgument()
            : base(null)
        {
        }

        /// <summary>
        /// This returns whatever a handler stored through Write. For a native with no handler, or
        /// one that writes nothing to this slot, the value stays null and GetResult gives
        /// default(T) rather than what the game would have written.
        /// </summary>
        public T GetResult<T>()
        {
            return Function.As<T>(Value);
        }

        public override string ToString()
        {
            return "out";
        }
    }

    public static class Function
    {
        /// <summary>
        /// Unlike the game, the control natives here ignore their first argument, the input group,
        /// and read only the control number. GET_ACTIVE_SCREEN_RESOLUTION writes the desktop's
        /// primary screen size rather than the game's render size. TASK_PLANE_MISSION is run as a
        /// plain drive to its coordinate: its mission type and target arguments are ignored, and
        /// the DriveTo argument that the long-range drive takes from its eighth argument is fixed
        /// at 50.
        /// </summary>
        static readonly Dictionary<Hash, Func<InputArgument[], object>> handlers = new Dictionary<Hash, Func<InputArgument[], object>>
        {
            { Hash.IS_CONTROL_PRESSED, a => Input.IsPressed((Control)Int(a, 1)) },
            { Hash.IS_CONTROL_JUST_PRESSED, a => Input.IsJustPressed((Control)Int(a, 1)) },
            { Hash.IS_CONTROL_JUST_RELEASED, a => Input.IsJustReleased((Control)Int(a, 1)) },
            { Hash.IS_USING_KEYBOARD_AND_MOUSE, a => !Input.UsingPad },
            { Hash.GET_PLAYER_INVINCIBLE, a => ((Player)a[0].Value).Character.IsInvincible },
            { Hash.HAS_ENTITY_CLEAR_LOS_TO_ENTITY, a => Geometry.ClearLineOfSight(EntityArg(a, 0), EntityArg(a, 1), false) },
            { Hash.HAS_ENTITY_CLEAR_LOS_TO_ENTITY_IN_FRONT, a => Geometry.ClearLineOfSight(EntityArg(a, 0), EntityArg(a, 1), true) },
            { Hash.GET_PED_STEALTH_MOVEMENT, a => PedArg(a, 0) != null && PedArg(a, 0).Sneaking },
            { Hash.IS_PED_RUNNING_MOBILE_PHONE_TASK, a => PedArg(a, 0) != null && PedArg(a, 0).Task.Is(TaskKind.UseMobilePhone) },
            { Hash.GET_ENTITY_HEIGHT_ABOVE_GROUND, a => EntityArg(a, 0).HeightAboveGround },
            { Hash.HAS_OBJECT_BEEN_BROKEN, a => EntityArg(a, 0) is Prop && ((Prop)EntityArg(a, 0)).Broken },
            { Hash.ACTIVATE_PHYSICS, a => Unfreeze(EntityArg(a, 0)) },
            { Hash.GET_PLAYER_RADIO_STATION_INDEX, a => GameWorld.RadioStation },
            { Hash.SET_RADIO_TO_STATION_INDEX, a => TuneRadio(Int(a, 0)) },
            { Hash._MAX_RADIO_STATION_INDEX, a => GameWorld.RadioStationCount },
            { Hash.SET_MOBILE_RADIO_ENABLED_DURING_GAMEPLAY, a => SetMobileRadio(Bool(a, 0)) },
            { Hash.SET_MOBILE_PHONE_RADIO_STATE, a => SetMobileRadio(Bool(a, 0)) },
            { Hash.SET_USER_RADIO_CONTROL_ENABLED, a => GameWorld.RadioUserControl = Bool(a, 0) },
            { Hash.GET_ACTIVE_SCREEN_RESOLUTION, a => Write(a, 0, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height) },
            { Hash.WORLD3D_TO_SCREEN2D, ToScreen },
            { Hash.GET_SCREEN_COORD_FROM_WORLD_COORD, ToScreen },
            { Hash.GET_FIRST_BLIP_INFO_ID, a => FirstBlip() },
            { Hash.GET_BLIP_INFO_ID_ITERATOR, a => GameWorld.blips.FirstOrDefault(b => b.Handle == Int(a, 0)) },
            { Hash.GET_NEXT_BLIP_INFO_ID, a => NextBlip() },
            { Hash.DOES_BLIP_EXIST, a => a[0].Value is Blip && ((Blip)a[0].Value).Exists() },
            { Hash.GET_BLIP_INFO_ID_TYPE, a => a[0].Value is Blip ? ((Blip)a[0].Value).InfoType : 0 },
            { Hash.GET_BLIP_INFO_ID_COORD, a => a[0].Value is Blip ? ((Blip)a[0].Value).Position : Vector3.Zero },
            { Hash.ADD_EXPLOSION, Explosion },
            { Hash._START_SCREEN_EFFECT, StartEffect },
            { Hash._STOP_SCREEN_EFFECT, a => StopEffect(Str(a, 0)) },
            { Hash._STOP_ALL_SCREEN_EFFECTS, a => StopAllEffects() },
            { Hash.PLAY_SOUND_FRONTEND, a => Record("sound: " + Str(a, 1) + (a.Length > 2 && a[2].Value is string ? " (" + Str(a, 2) + ")" : "")) },
            { Hash.PLAY_MISSION_COMPLETE_AUDIO, a => Record("sound: mission complete " + Str(a, 0)) },
            { Hash.PLAY_PED_AMBIENT_SPEECH_NATIVE, a => Record("speech " + GameWorld.Name(EntityArg(a, 0)) + ": " + Str(a, 1) + " (" + Str(a, 2) + ")") },
            { Hash._SHOW_CURSOR_THIS_FRAME, a => GameWorld.CursorShown = true },
            { Hash.TASK_FOLLOW_NAV_MESH_TO_COORD, a => GiveTask(a, p => p.Task.FollowNavMeshTo(Vec(a, 1), Float(a, 4))) },
            { Hash.TASK_VEHICLE_DRIVE_TO_COORD_LONGRANGE, a => GiveTask(a, p => p.Task.DriveTo((Vehicle)EntityArg(a, 1), Vec(a, 2), Float(a, 7), Float(a, 5))) },
            { Hash.TASK_PLANE_MISSION, a => GiveTask(a, p => p.Task.DriveTo((Vehicle)EntityArg(a, 1), Vec(a, 4), 50f, Float(a, 8))) },
        };

        public static void Call(Hash hash, params InputArgument[] arguments)
        {
            Invoke(hash, arguments);
        }

        public static T Call<T>(Hash hash, params InputArgument[] arguments)
        {
            return As<T>(Invoke(hash, arguments));
        }

        internal static T As<T>(object value)
        {
            if (value == null)
            {
                return default(T);
            }
            if (value is T)
            {
                return (T)value;
            }
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        static object Invoke(Hash hash, InputArgument[] arguments)
        {
            InputArgument[] args = arguments ?? new InputArgument[0];
            string name = Enum.IsDefined(typeof(Hash), hash) ? hash.ToString() : "0x" + ((ulong)hash).ToString("X16", CultureInfo.InvariantCulture);
            // Every call, handled or not, is logged to GameWorld.nativeCalls as its name and
            // formatted arguments. Nothing reaches the game, so a native without a handler has no
            // effect beyond this log line and the count below.
            GameWorld.nativeCalls.Add(name + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")");
            Func<InputArgument[], object> handler;
            if (handlers.TryGetValue(hash, out handler))
            {
                return handler(args);
            }
            int count;
            GameWorld.unhandledNatives.TryGetValue(name, out count);
            GameWorld.unhandledNatives[name] = count + 1;
            return null;
        }

        static int Int(InputArgument[] a, int i)
        {
            object v = a[i].Value;
            return v is bool ? ((bool)v ? 1 : 0) : Convert.ToInt32(v, CultureInfo.InvariantCulture);
        }

        static float Float(InputArgument[] a, int i)
        {
            return Convert.ToSingle(a[i].Value, CultureInfo.InvariantCulture);
        }

        static bool Bool(InputArgument[] a, int i)
        {
            object v = a[i].Value;
            return v is bool ? (bool)v : Convert.ToInt32(v, CultureInfo.InvariantCulture) != 0;
        }

        static string Str(InputArgument[] a, int i)
        {
            return i < a.Length && a[i].Value != null ? Convert.ToString(a[i].Value, CultureInfo.InvariantCulture) : null;
        }

        static Vector3 Vec(InputArgument[] a, int i)
        {
            return new Vector3(Float(a, i), Float(a, i + 1), Float(a, i + 2));
        }

        static Entity EntityArg(InputArgument[] a, int i)
        {
            return a[i].Value as Entity;
        }

        static Ped PedArg(InputArgument[] a, int i)
        {
            return a[i].Value as Ped;
        }

        static object Record(string line)
        {
            GameWorld.Record(line);
            return null;
        }

        static object GiveTask(InputArgument[] a, Action<Ped> give)
        {
            Ped ped = PedArg(a, 0);
            if (ped != null)
            {
                give(ped);
            }
            return null;
        }

        static object Unfreeze(Entity entity)
        {
            if (entity != null)
            {
                entity.FreezePosition = false;
            }
            return null;
        }

        static object Write(InputArgument[] a, int first, params object[] values)
        {
            for (int i = 0; i < values.Length && first + i < a.Length; i++)
            {
                if (a[first + i] is OutputArgument)
                {
                    a[first + i].Value = values[i];
                }
            }
            return null;
        }

        static object ToScreen(InputArgument[] a)
        {
            float x;
            float y;
            bool onScreen = Geometry.WorldToScreen(Vec(a, 0), out x, out y);
            Write(a, 3, x, y);
            return onScreen;
        }

        static object TuneRadio(int station)
        {
            if (station != GameWorld.RadioStation)
            {
                GameWorld.RadioStation = station;
                GameWorld.Record("radio station " + station);
            }
            return null;
        }

        static object SetMobileRadio(bool on)
        {
            if (on != GameWorld.MobileRadioOn)
            {
                GameWorld.MobileRadioOn = on;
                GameWorld.Record("on-foot radio " + (on ? "on" : "off"));
            }
            return null;
        }

        /// <summary>Starts walking the blips from the first; the iterator then moves with GET_NEXT.</summary>
        static object FirstBlip()
        {
            // The sprite argument the game uses to pick which blips to walk is ignored, so the
            // walk covers every blip in GameWorld.blips in list order. blipCursor is one shared
            // position, so a walk started anywhere resets any other walk in progress.
            GameWorld.blipCursor = 0;
            return GameWorld.blips.Count > 0 ? GameWorld.blips[0].Handle : 0;
        }

        static object NextBlip()
        {
            GameWorld.blipCursor++;
            return GameWorld.blipCursor < GameWorld.blips.Count ? GameWorld.blips[GameWorld.blipCursor] : null;
        }

        static object Explosion(InputArgument[] a)
        {
            string type = ((ExplosionType)Int(a, 3)).ToString();
            Geometry.Explode(Vec(a, 0), type, Float(a, 5), Bool(a, 6), Bool(a, 7), Float(a, 8));
            return null;
        }

        static object StartEffect(InputArgument[] a)
        {
            string name = Str(a, 0);
            int duration = a.Length > 1 ? Int(a, 1) : 0;
            bool loop = a.Length > 2 && Bool(a, 2);
            GameWorld.screenEffects[name] = duration > 0 && !loop ? GameWorld.GameTime + duration : 0;
            GameWorld.Record("screen effect " + name + (duration > 0 ? " " + duration + " ms" : "") + (loop ? " looped" : ""));
            return null;
        }

        static object StopEffect(string name)
        {
            if (name != null && GameWorld.screenEffects.Remove(name))
            {
                GameWorld.Record("screen effect stopped: " + name);
            }
            return null;
        }

        static object StopAllEffects()
        {
            if (GameWorld.screenEffects.Count > 0)
            {
                GameWorld.screenEffects.Clear();
                GameWorld.Record("screen effects stopped");
            }
            return null;
        }
    }
}

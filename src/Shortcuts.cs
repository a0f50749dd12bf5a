/*
 * Static helpers for a Grand Theft Auto V script built on ScriptHookVDotNet, mostly thin wrappers
 * over native calls for camera, AI tasks, subtitles, screen effects, explosions, line of sight,
 * level of detail and animation. Distance, vector and random helpers sit beside them.
 * GetNearestPeople and ConvertPedsToPeople split nearby peds by whether their handle is already a
 * value in the spawn pool's PedDict. The only mutable state is the cached spawn pool and the
 * clamped AwesomeInt backing field. PerformFusRoDah is the one method that runs for seconds,
 * because it pauses its calling script with Script.Wait.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

using GTA;
using GTA.Math;
using GTA.Native;

namespace Zalnovel
{
    public static class Shortcuts
    {
        #region "Custom Props"

        /// <summary>
        /// Holds whatever Core.Sp referenced when the type initialized; if Core.Sp is later
        /// reassigned, this field keeps the old pool, so Core.Sp must be set before Shortcuts is
        /// first used.
        /// </summary>
        private static SpawnPool sp = Core.Sp;

        /// <summary>
        /// Backing field for AwesomeInt; starts at 10 and is kept within ±999999999 only by the
        /// property setter, not by direct writes here.
        /// </summary>
        private static int _awesomeInt = 10;

        /// <summary>
        /// Animation dictionary and clip pairs played by Jerk: the first two constants are the
        /// standing pair, the last two the sitting pair.
        /// </summary>
        private const string JERKSTAND_1 = "mp_player_int_upperwank";
        private const string JERKSTAND_2 = "mp_player_int_wank_02";
        private const string JERKSIT_1 = "amb@code_human_in_car_mp_actions@wank@std@ds@base";
        private const string JERKSIT_2 = "idle_a";

        #endregion

        #region "File based ops"
        /// <summary>
        /// Returns the content folder beside FalloutSanAndreas.dll
        /// </summary>
        public static string AssemblyDirectory
        {
            // Recomputed on every access. CodeBase is a file URI, and UnescapeDataString turns
            // escapes such as %20 back into spaces before the folder name is appended.
            get
            {
                UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path)) + "\\fosaContent";
            }
        }
        #endregion

        #region "Cam Funcs"
        public static bool IsFirstPersonCamActive()
        {
            return Function.Call<bool>(Hash._IS_FIRST_PERSON_AIM_CAM_ACTIVE);
        }
        #endregion

        #region "AI Funcs"
        public static void TaskThrowProjectile(Ped ped, Vector3 targetLoc)
        {
            Function.Call(Hash.TASK_THROW_PROJECTILE, ped, targetLoc.X, targetLoc.Y, targetLoc.Z);
        }
        #endregion

        #region "Waypoint Func"
        /// <summary>
        /// Get vector of waypoint
        /// </summary>
        /// <returns>Vector3 position of waypoint</returns>
        public static Vector3 GetWaypoint()
        {
            // Stays Vector3.Zero when no blip of info type 4 is found, so callers must treat Zero
            // as "no waypoint set".
            Vector3 pos = Vector3.Zero;
            int id = Function.Call<int>(Hash.GET_FIRST_BLIP_INFO_ID);

            Blip blip = Function.Call<Blip>(Hash.GET_BLIP_INFO_ID_ITERATOR, id);
            // Walks the blip list until DOES_BLIP_EXIST reports false, stopping at the first blip
            // whose info type is 4.
            while (Function.Call<bool>(Hash.DOES_BLIP_EXIST, blip))
            {
                if (Function.Call<int>(Hash.GET_BLIP_INFO_ID_TYPE, blip) == 4)
                { //4 is the waypoint, found with intel
                    pos = Function.Call <Vector3>(Hash.GET_BLIP_INFO_ID_COORD, blip);
                    break;
                }
                blip = Function.Call<Blip>(Hash.GET_NEXT_BLIP_INFO_ID, id);
            }
            return pos;
        }
        #endregion

        #region "Misc"
        /// <summary>
        /// Gets random element from array.
        /// </summary>
        /// <param name="array">Array with all the elements.</param>
        /// <returns>Random element from array</returns>
        public static string GetRandom(string[] array)
        {
            // A new Random per call; an empty array still throws, because Next(0, 0) returns 0 and
            // array[0] is out of range.
            Random rnd = new Random();
            return array[rnd.Next(0, array.Length)];
        }

        /// <summary>
        /// Prints exception to console and on-screen.
        /// </summary>
        /// <param name="e">Exception e</param>
        public static void ThrowException (Exception e)
        {
            // Despite its name, this method throws nothing: it shows a one-second red subtitle and
            // logs the exception, and the caller carries on.
            Shortcuts.DebugUI("~r~Exception!", 1000);
            Debug.Log(e);
        }

        /// <summary>
        /// Shows 'normal' debug text on top left of game.
        /// </summary>
        /// <param name="msg">Message</param>
        /// <param name="duration">Duration</param>
        public static void DebugUI(string msg, int duration)
        {
            UI.ShowSubtitle(msg, duration);
        }

        public static void DebugUI(string msg)
        {
            UI.ShowSubtitle(msg);
        }

        /// <summary>
        /// Same subtitle call as the two-argument DebugUI; only the name differs.
        /// </summary>
        public static void GameUI(string msg, int duration)
        {
            UI.ShowSubtitle(msg, duration);
        }

        /// <summary>
        /// Returns name of relationshipgroup
        /// </summary>
        /// <param name="rel">Int relationshiphash</param>
        /// <returns>Relationship group name</returns>
        public static string RelationgroupToString(int rel)
        {
            // Maps a few known relationship group hashes to labels; any other value falls through
            // to its decimal text, so 12345 becomes "12345".
            switch (rel)
            {
                //spawned enemy:
                case -86095805:
                    return "spawned enemy? ";
                //military:
                case -241934191:
                    return "Ambients";
                //police:
                case -1533126372:
                    return "police";
                //upset
                case -853248665:
                    return "upset";
                case -1033021910:
                    return "gang member??";
                //ambient registered
                case 45677184:
                    return "non-registered ambient";
                //ambient
                case 1191392768:
                    return "ambient";
                //homies
                case 1865192458:
                    return "Homies";
                //randomly drovr up and attacked
                case 1166638144:
                    return "Randomly drove up and attacked";
                default:
                    return rel.ToString();
            }
        }
        #endregion

        #region "Positions/ Distances/ Vectors"
        /// <summary>
        /// Gives a random negative or positive distance; the seed is not used.
        /// </summary>
        /// <param name="seed">int, for seed.</param>
        /// <returns>A float, -200&lt;=distance&lt;-100 or 100&lt;=distance&lt;200</returns>
        public static float SomewhereFarByDistance(int seed)
        {
            // The seed is the current millisecond (0 to 999), so two calls within the same
            // millisecond give the same result.
            Random rnd = new Random(DateTime.Now.Millisecond);
            // Next(0, 2) yields only 0 or 1, so the zero initializer below is never returned.
            int pickOne = rnd.Next(0, 2);
            float toReturn = 0f;
            switch (pickOne)
            {
                case 0:
                    // Upper bounds are exclusive: this gives -200 to -101, and the other case
                    // gives 100 to 199.
                    toReturn = rnd.Next(-200, -100);
                    break;
                case 1:
                    toReturn = rnd.Next(100, 200);
                    break;
            }
            return toReturn;
        }

        public static VehicleType GetVehicleType(VehicleHash hash)
        {
            // Checks run in a fixed order and the first true flag wins; a model matching none of
            // them yields VehicleType.None.
            Model model = hash;
            if (model.IsCar)
                return VehicleType.Car;
            if (model.IsHelicopter)
                return VehicleType.Heli;
            if (model.IsBicycle)
                return VehicleType.Bicycle;
            if (model.IsBike)
                return VehicleType.Bike;
            if (model.IsBoat)
                return VehicleType.Boat;
            if (model.IsPlane)
                return VehicleType.Plane;
            if (model.IsQuadbike)
                return VehicleType.Quadbike;
            if (model.IsTrain)
                return VehicleType.Train;

            return VehicleType.None;
        }

        /// <summary>
        /// Check, if ped can shoot player outright
        /// </summary>
        /// <param name="ped">Ped</param>
        /// <returns>True/false</returns>
        public static bool LOSClearFrontal(Ped ped)
        {
            return Function.Call<bool>(Hash.HAS_ENTITY_CLEAR_LOS_TO_ENTITY_IN_FRONT, ped, Game.Player.Character);
        }

        public static bool LOSClear(Ped ped)
        {
            // 17 is passed to the native unchanged as its line-of-sight flags argument.
            return Function.Call<bool>(Hash.HAS_ENTITY_CLEAR_LOS_TO_ENTITY, ped, Game.Player.Character, 17);
        }
        #endregion

        #region "Car driving"
        /// <summary>
        /// Drive car with specified driver to target, if distance to target is more than specified radius - stop.
        /// </summary>
        /// <param name="car">Instance of vehicle</param>
        /// <param name="target">Target position</param>
        /// <param name="stopRadius">Float, distance in meters, to stop at</param>
        public static void DriveOrFlyTo (Ped driver, FOVehicle car, Vector3 target, float stopRadius, float speed)
        {
            // Only Car and Plane get a task; any other vehicle type leaves the driver's current
            // task as it is.
            if (car.Type == VehicleType.Car)
            {
                //Checking distance to target before doing pathfind, because horrific freezes otherwise
                if (driver.Position.DistanceTo(target) >= 100)
                    driver.Task.DriveTo(car.Vehicle, target, stopRadius, speed, 2220);
                else
                    Function.Call(Hash.TASK_VEHICLE_DRIVE_TO_COORD_LONGRANGE, driver, car.Vehicle, target.X, target.Y, target.Z, 30.0f, 2220, stopRadius);
            }
            if (car.Type == VehicleType.Plane)
            {
                // The plane branch steers toward the player's position at call time, not toward
                // target, and ignores stopRadius and speed.
                var d = Game.Player.Character.Position;
                Function.Call(Hash.TASK_PLANE_MISSION, driver, car.Vehicle, 0, 0, d.X, d.Y, d.Z, 4, 100.0f, 0f, 0f, 0, 100.0f, 40000.0f);
            }
        }
        #endregion

        #region "LOD Related"
        public static int GetEntityLODDistance(Entity ent)
        {
            return Function.Call<int>(Hash.GET_ENTITY_LOD_DIST, ent);
        }
        public static void SetEntityLODDistance(Entity ent, int lod)
        {
            Function.Call(Hash.SET_ENTITY_LOD_DIST, ent, lod);
        }
        #endregion

        #region "Special FX:"

        public static void SpecialFXExplosion(Vector3 pos, ExplosionType type, float damageScale, bool isAudible, bool isInvisible, float cameraShake)
        {
            // The explosion type enum is sent as its integer value, and the flags go to the native
            // in the order shown.
            Function.Call(
                              Hash.ADD_EXPLOSION,
                              pos.X,
                              pos.Y,
                              pos.Z,
                              (int)type,
                              0,
                              damageScale,
                              isAudible,
                              isInvisible,
                              cameraShake
                         );
        }

        public static void StopAllScreenEffects()
        {
            Function.Call(Hash._STOP_ALL_SCREEN_EFFECTS);
        }

        public static void ApplyPermaScreenEffect(ScreenEffect effect)
        {
            // Runs the same native call as StartScreenEffect with its defaults: duration 0 and no
            // looping. The enum member's name is the effect name sent to the game, so renaming a
            // member changes which effect plays.
            Function.Call(Hash._START_SCREEN_EFFECT, effect.ToString(), 0, false);
        }

        public static void StartScreenEffect(ScreenEffect effect, int playLengthZeroIsDefault = 0, bool loopIfTrueWontStopTilStopped = false)
        {
            Function.Call(Hash._START_SCREEN_EFFECT, effect.ToString(), playLengthZeroIsDefault, loopIfTrueWontStopTilStopped);
        }

        public static void StopScreenEffect (ScreenEffect effect)
        {
            // Stops only the named effect; StopAllScreenEffects clears every active one.
            Function.Call(Hash._STOP_SCREEN_EFFECT, effect.ToString());
        }
        #endregion

        #region "Player Operations"
        /// <summary>
        /// Checks if player is using the phone
        /// </summary>
        /// <returns>True = Player is on the phone</returns>
        public static bool PlayerOnPhone()
        {
            return Function.Call<bool>(Hash.IS_PED_RUNNING_MOBILE_PHONE_TASK, Game.Player.Character);
        }

        /// <summary>
        /// Checks if player is invincible
        /// </summary>
        /// <returns>True = Player is invincible</returns>
        public static bool IsPlayerInvincible()
        {
            return Function.Call<bool>(Hash.GET_PLAYER_INVINCIBLE, Game.Player);
        }
        #endregion

        #region "Fusrah"

        public static bool PerformFusRoDah(bool shouting)
        {
            // Does nothing and returns false while Core is busy or the loot screen is open.
            if (Core.Busy || Core.LootManager.Visible)
                return false;

            // A true argument skips the whole shout and is returned unchanged.
            if (!shouting)
            {
                // Keeps the player's invincibility state from before the shout, so the same state
                // can be restored after the player has been made immune to their own blast.
                bool setBack = IsPlayerInvincible();
                Game.Player.Character.IsInvincible = true;
                GameplayCamera.Shake(CameraShake.RoadVibration, 55.0f);
                Core.Audio.PlayCustomSound(CustomSound.Shout);
                // Position is captured before the 650 ms wait, so the blast happens where the
                // player stood when the shout began.
                Vector3 pos = Game.Player.Character.Position;
                Function.Call(Hash._START_SCREEN_EFFECT, "DrugsDrivingOut", 10000, false);
                shouting = true;
                // Script.Wait pauses the calling script; with the later wait, this path blocks it
                // for about 2.65 seconds.
                Script.Wait(650);
                GameplayCamera.StopShaking();
                //actual job here
                SpecialFXExplosion(pos, ExplosionType.Truck, 1132f, true, true, 4f);
                var peds = World.GetNearbyPeds(Game.Player.Character, 15f);
                var vehs = World.GetNearbyVehicles(Game.Player.Character, 15f);

                Function.Call(Hash._STOP_SCREEN_EFFECT, "DrugsDrivingOut");
                // shouting is a by-value parameter, so these assignments are not seen by the
                // caller; on this path the method ends up returning false.
                shouting = true;
                Script.Wait(2000);
                Game.Player.Character.IsInvincible = setBack;
                shouting = false;
            }
            return shouting;
        }
        #endregion

        #region Vector comparing

        public static bool IsLargerThan(Vector3 isModelLarger, Vector3 thanThis)
        {
            // Compares the absolute box volumes; equal volumes return false. For example, (2,-3,1)
            // has volume 6 and (1,1,5) has volume 5, which gives true.
            float modelVolume = Math.Abs(isModelLarger.X) * Math.Abs(isModelLarger.Y) * Math.Abs(isModelLarger.Z);
            float otherVolume = Math.Abs(thanThis.X) * Math.Abs(thanThis.Y) * Math.Abs(thanThis.Z);

            if (modelVolume > otherVolume)
                return true;

            return false;
        }

        #endregion

        public static void DebugValueChangerByMousewheel(ref float value, float multiplier)
        {
            // Scales by (1 ± multiplier) on each frame a control is held, so 10 with 0.1 becomes
            // 11; a value of 0 never moves, and holding both controls applies both steps, giving
            // 10 → 11 → 9.9.
            if (Game.IsControlPressed(0, GTA.Control.SniperZoomInSecondary))
                value += (value * multiplier);
            if (Game.IsControlPressed(0, GTA.Control.SniperZoomOutSecondary))
                value -= (value * multiplier);
        }

        public static void DebugValueChangerByMousewheel(ref int value, int multiplier)
        {
            // The integer version raises on SniperZoomInAlternate rather than the float version's
            // Secondary control. A multiplier of 1 doubles the value on zoom in and sets it to 0
            // on zoom out, after which it can no longer change.
            if (Game.IsControlPressed(0, GTA.Control.SniperZoomInAlternate))
                value += (value * multiplier);
            if (Game.IsControlPressed(0, GTA.Control.SniperZoomOutSecondary))
                value -= (value * multiplier);
        }

        public static void WalkRunByDistance (Ped ped, GTA.Entity target)
        {
            // A ped exactly 6 m away counts as near and stands still, for 999999 ms, instead of
            // running.
            if (ped.Position.DistanceTo(target.Position) > 6.0f)
            {
                ped.Task.RunTo(target.Position);
            }
            else
            {
                ped.Task.StandStill(999999);
            }
        }

        public static void WalkRunByDistance(Ped ped, Vector3 target)
        {
            if (ped.Position.DistanceTo(target) > 6.0f)
            {
                ped.Task.RunTo(target);
            }
            else
            {
                // Unlike the Entity overload, a near ped walks to the point rather than standing
                // still.
                ped.Task.GoTo(target);
            }
        }

        public static FOPersonBase[] GetNearestPeople(Vector3 pos, float radius)
        {
            var gtaPeds = World.GetNearbyPeds(pos, radius);

            //only the cool folk maaaan
            List<FOPersonBase> pedList = new List<FOPersonBase>();

            for (int i = 0; i < gtaPeds.Length; i++)
            {
                // Keeps only live, on-foot, non-player peds whose handle is already a value in
                // PedDict; ContainsValue and FirstOrDefault both scan the whole dictionary for
                // each ped.
                if (sp.PedDict.ContainsValue(gtaPeds[i].Handle) && !gtaPeds[i].IsPlayer && !gtaPeds[i].IsInVehicle() && gtaPeds[i].IsAlive)
                {
                    // Reverse lookup from handle to wrapper; if several keys share the handle, the
                    // first one enumerated is used.
                    FOPersonBase fop = sp.PedDict.FirstOrDefault(x => x.Value == gtaPeds[i].Handle).Key;
                    pedList.Add(fop);
                }
            }
            return pedList.ToArray();
        }

        public static FOPersonBase[] ConvertPedsToPeople(Vector3 pos, float radius)
        {
            var gtaPeds = World.GetNearbyPeds(pos, radius);

            //only the cool folk maaaan
            List<FOPersonBase> pedList = new List<FOPersonBase>();

            for (int i = 0; i < gtaPeds.Length; i++)
            {
                // The inverse filter of GetNearestPeople: it selects peds not in PedDict and wraps
                // each in a new FOPerson. This code does not add them to PedDict, so each call
                // makes new wrappers for the same peds.
                if (!sp.PedDict.ContainsValue(gtaPeds[i].Handle) && !gtaPeds[i].IsPlayer && !gtaPeds[i].IsInVehicle() && gtaPeds[i].IsAlive)
                {
                    FOPerson a = new FOPerson(gtaPeds[i]);
                    pedList.Add(a);
                }
            }
            return pedList.ToArray();
        }

        public static string GetPlayerPosString ()
        {
            // Reads the player position three times and formats each float with the current
            // culture.
            return 
                   Game.Player.Character.Position.X + ", " + 
                   Game.Player.Character.Position.Y + ", " +
                   Game.Player.Character.Position.Z;
        }

        public static Color GetColor (int fadein, RGB color)
        {
            return RGBColor.GetColorValueFromRGB(fadein, color);
        }

        public static string PedToString (Entity entity)
        {
            // Casts the model's hash code to PedHash; a value with no matching enum member prints
            // as its number.
            PedHash ph = (PedHash)entity.Model.GetHashCode();
            return ph.ToString();
        }
        
        public static string VehicleToString(Vehicle v)
        {
            VehicleHash vh = (VehicleHash)v.Model.GetHashCode();
            // The plate goes on a second line after a newline.
            return "Make: " + vh.ToString() + "\nPlate: " + v.NumberPlate;
        }

        /// <summary>
        /// Awesome integer, only goes up to 999999999 and down to -999999999
        /// </summary>
        public static int AwesomeInt {
            get { return _awesomeInt; }
            // Clamps instead of throwing: 1000000000 is stored as 999999999, and -1000000000 as
            // -999999999.
            set
            {
                if (value > 999999999)
                    value = 999999999;
                else
                if (value < -999999999)
                    value = -999999999;

                _awesomeInt = value;
            }
        }

        public static Vector3 GetRandomRoadPositionInWorld()
        {
            Random rnd = new Random();
            // Next's upper bounds are exclusive, so X falls in -3224 to 3799 and Y in -3375 to
            // 6999 before the ground height is taken as Z.
            Vector3 from = new Vector3(rnd.Next(-3224, 3800), rnd.Next(-3375, 7000), 0);
            from.Z = World.GetGroundHeight(new Vector2(from.X, from.Y));
            // The point is snapped to the nearest street position, and that result is snapped a
            // second time.
            return World.GetNextPositionOnStreet(World.GetNextPositionOnStreet(from));
        }

        public static bool GetLargerOfTwoVecs(Vector3 a, Vector3 b)
        {
            // No absolute values here, unlike IsLargerThan, so signs count: (2,-3,1) gives -6
            // against (1,1,5) giving 5, which returns false.
            float aa = a.X * a.Y * a.Z;
            float bb = b.X * b.Y * b.Z;

            if (aa > bb)
                return true;
            else
                return false;
        }

        public static Vector3 GetOffsetBetweenVectors(Vector3 a, Vector3 b)
        {
            float offsetX;
            float offsetY;
            float offsetZ;
            // Both branches take the absolute difference, so each axis is just |a - b|: a =
            // (1,-5,2) and b = (4,0,2) give (3,5,0).
            if (Math.Abs(a.X) >= Math.Abs(b.X))
                offsetX = Math.Abs(a.X - b.X);
            else
                offsetX = Math.Abs(b.X - a.X);
            if (Math.Abs(a.Y) >= Math.Abs(b.Y))
                offsetY = Math.Abs(a.Y - b.Y);
            else
                offsetY = Math.Abs(b.Y - a.Y);
            if (Math.Abs(a.Z) >= Math.Abs(b.Z))
                offsetZ = Math.Abs(a.Z - b.Z);
            else
                offsetZ = Math.Abs(b.Z - a.Z);

            return new Vector3(offsetX, offsetY, offsetZ);
        }

        public static string SimplifyVector3String(Vector3 vec)
        {
            // Math.Round on a float rounds half to even, so 2.5 shows as 2 and 3.5 as 4.
            return (Math.Round(vec.X)).ToString() + ", " +
                    (Math.Round(vec.Y)).ToString() + ", " +
                    (Math.Round(vec.Z)).ToString();
        }

        public static bool DistanceLessThan (Vector3 start,Vector3 end, float dist)
        {
            // A strict check: a distance exactly equal to dist returns false here but true from
            // DistanceGreaterThan, so the two are exact complements.
            if (start.DistanceTo(end) < dist)
                return true;
            else
                return false;
        }

        public static bool DistanceLessThan(Entity start, Entity end, float dist)
        {
            if (start.Position.DistanceTo(end.Position) < dist)
                return true;
            else
                return false;
        }

        public static bool DistanceGreaterThan (Vector3 start, Vector3 end, float dist)
        {
            if (start.DistanceTo(end) >= dist)
                return true;
            else
                return false;
        }

        public static bool DistanceGreaterThan(Entity start, Entity end, float dist)
        {
            if (start.Position.DistanceTo(end.Position) >= dist)
                return true;
            else
                return false;
        }

        public static PedHash GetRandomPed ()
        {
            Random rnd = new Random();
            // Next(0, 2) yields only 0 or 1, so the default branch is never taken.
            switch (rnd.Next(0, 2))
            {
                case 0:
                    return (PedHash)1641152947;
                case 1:
                    // unchecked lets the negative constant convert to PedHash.
                    return unchecked((PedHash)(-1806291497));
                default:
                    return (PedHash)1641152947;
            }
        }

        /// <summary>
        /// Five units along the player's facing direction; BehindPlayer below goes six units the
        /// other way.
        /// </summary>
        public static Vector3 FrontOfPlayer { get { return Game.Player.Character.Position + (Game.Player.Character.ForwardVector * 5); } }

        public static Vector3 BehindPlayer { get { return Game.Player.Character.Position + -(Game.Player.Character.ForwardVector * 6); } }

        /// <summary>
        /// The heading is not wrapped, so 30 becomes -60 rather than 300.
        /// </summary>
        public static float FacingRight { get { return Game.Player.Character.Heading - 90; } }
        public static float FacingFront { get { return Game.Player.Character.Heading; } }

        public static void Jerk(Ped ped, JerkIt inWhatWay)
        {
            // Any value other than Sitting falls through to the standing animation pair.
            switch (inWhatWay)
            {
                case JerkIt.Standing:
                default:
                    ped.Task.PlayAnimation(JERKSTAND_1, JERKSTAND_2, 2.0f, -1, true, 8.0f);
                    break;

                case JerkIt.Sitting:
                    ped.Task.PlayAnimation(JERKSIT_1, JERKSIT_2, 2.0f, -1, true, 8.0f);
                    break;
            }
        }

        public static void Jerk(Ped ped, AnimSet set)
        {
            // Plays the caller's dictionary and clip with the same speed, duration and loop
            // arguments as the JerkIt overload.
            ped.Task.PlayAnimation(set.animDict, set.animName, 2.0f, -1, true, 8.0f);
        }
    }
}

/*
 * Runs a slow-motion targeting mode: the player queues shots on limbs of nearby peds, then the
 * character fires them on its own while a scripted camera follows each hit. TryEnterVats checks
 * the weapon and the ped or driver under the crosshair and calls ToggleActive, which slows time,
 * hides the player, takes over the rendering camera and saves state that ToggleActive(null, false)
 * later restores. While targeting, Update and the key and controller handlers add or remove
 * PedToBone entries in vatSpots and move between limbs and peds; Perform then switches to firing.
 * In firing, Update issues shoot tasks at vatSpots[0] and CheckIfFired detects each round by a
 * one-unit ammo drop so OnShotFired can pop the queue; once the queued count is reached and a
 * delay passes, the mode exits and the next Update finishes the switch-off.
 */
using System;
using GTA;
using GTA.Native;
using GTA.Math;
using System.Collections.Generic;
using System.Windows.Forms;


namespace Zalnovel
{
    /// <summary>
    /// All targeting and firing state lives in fields shared by Update, the input handlers and
    /// ToggleActive, so anything a session sets has to be cleared again in ToggleActive's exit
    /// path.
    /// </summary>
    public class VATS : QuickUpdater
    {

        //Public
        public bool Selected;
        /// <summary>
        /// The limb the next added point will use; it starts at Head on entry and is moved by
        /// ScrollUp and ScrollDown.
        /// </summary>
        public Limb CurrentLimbTarget { get { return limbTarget; } }
        /// <summary>
        /// True from a successful entry until ToggleActive's exit path runs; during that time
        /// Update runs the targeting or firing logic.
        /// </summary>
        public bool Active { get { return _active; } }

        //Stubborn
        private GUI_VatsHelp vatsHelp = new GUI_VatsHelp();


        //Camera
        Camera cam;
        /// <summary>
        /// switchingOff is set by every ToggleActive call that passes its control check, and Update
        /// acts on it only once _active is false; initialPedPersistence holds the first target's
        /// IsPersistent so that exit can give it back.
        /// </summary>
        bool _active = false, switchingOff, initialPedPersistence; //_active is currentlyActive
        /// <summary>
        /// initialPed is the ped VATS was entered on and is forced persistent for the session;
        /// targetPed is the ped that the camera, HUD and new points use, and while firing it
        /// follows the entry just fired at.
        /// </summary>
        Ped initialPed, targetPed;
        Limb limbTarget;


        /// <summary>
        /// Shown when targeting starts or the target changes, hidden at Perform and at exit.
        /// </summary>
        VatsGUIManager hud;

        /// <summary>
        /// The two key flags are fixed in the constructor; when a dedicated key is bound, Update's
        /// controller branch skips Attack or Aim and the key goes through OnKeyDown and OnKeyUp
        /// instead. targeting and firing are the two phases, and camOnTarget picks the target
        /// camera over the behind-player camera while firing.
        /// </summary>
        Boolean usePointSpendKey, usePointRemoveKey, _activeEffect, targeting, firing, camOnTarget;
        /// <summary>
        /// Screen effect started when the target dies during firing; the switch-off block in Update
        /// stops it.
        /// </summary>
        ScreenEffect effect;
        Weapon shootWeap;

        int startingShootWeapAmmo;

        /// <summary>
        /// World position of limbTarget on targetPed, recomputed on each active tick and on each
        /// limb change.
        /// </summary>
        Vector3 movingLimb;
        /// <summary>
        /// shot turns true on the first tick the character shoots in a session;
        /// _activeFoVTransition is set on every active tick and cleared when the zoom or restore
        /// reaches its end; _setRot lets the camera copy the gameplay rotation only once per
        /// session.
        /// </summary>
        bool shot, _activeFoVTransition, _setRot;
        /// <summary>
        /// Moves the behind-player camera forward; reset to 0 at exit.
        /// </summary>
        float cameraPullIn;
        //Firing
        private float customTimeScale = 0.1f;
        /// <summary>
        /// Update increments this on each firing tick and issues a shoot task when it passes 500,
        /// then resets it to 496, so a task goes out every sixth tick; the start value of 498 puts
        /// the first one on the fourth tick. Exit does not reset it, so later sessions carry on
        /// from where the count stopped.
        /// </summary>
        private int shootTick = 498;

        float x = -15;
        float y = 4;
        int vatsAmount = 1;
        /// <summary>
        /// Set from AmmoInClip on entry and on every target switch, so a 12-round clip allows 12
        /// points; Perform then sets it to 3.
        /// </summary>
        int spendingAmount = 1; //How many VATS shots can you perform before needing a reload/new magazine?
        /// <summary>
        /// Total ammo seen on the previous check, which CheckIfFired compares against.
        /// </summary>
        int lastAmmo;
        
        /// <summary>
        /// Counts detected shots and is held at 0 whenever VATS is inactive.
        /// </summary>
        int shotCount;
        /// <summary>
        /// Set once the FINISHED entry has been appended after the last real point; from then on
        /// Update issues no more shoot tasks.
        /// </summary>
        private bool finishedQueued = false;
        /// <summary>
        /// Game speed on the target camera while firing; ScrollLeftRight keeps it between 0.1 and
        /// 0.3.
        /// </summary>
        public float CustomTimeScale { get { return customTimeScale; } }

        Vector3 thisShot, nextAccuracyOffset;

        /// <summary>
        /// Creates the scripted camera once, at the gameplay camera's current pose, and every later
        /// session reuses it.
        /// </summary>
        public VATS()
        {
            hud = new VatsGUIManager();
            cam = World.CreateCamera(GameplayCamera.Position, GameplayCamera.Rotation, GameplayCamera.FieldOfView);

            if (SettingsManager.VatsPointAdd != Keys.None) { usePointSpendKey = true; }
            if (SettingsManager.VatsPointRemove != Keys.None) { usePointRemoveKey = true; }
        }

        /// <summary>
        /// Entries already shot, which OnShotFired moves here from the head of vatSpots; cleared at
        /// exit.
        /// </summary>
        private List<PedToBone> finalizedVats = new List<PedToBone>();
        /// <summary>
        /// Works as a queue: index 0 is the next shot, PointSpendStart appends, PointRemoveRelease
        /// drops the last entry and OnShotFired removes the first.
        /// </summary>
        public List<PedToBone> vatSpots = new List<PedToBone>(); //Saves points for where to shoot. 
   

        /// <summary>
        /// Limb of the entry just fired at; the target camera aims at it.
        /// </summary>
        Limb CurrentDisplayLimb;

        /// <summary>
        /// Looks up targetPed in Core.Sp (callers pass targetPed as ped). A known person supplies
        /// both the shown ped and its name; otherwise the given ped is shown as "(Unidentified)".
        /// </summary>
        private void SetDisplayString(Ped ped) {

            FOPersonBase foPed = Core.Sp.GetPersonFromPed(targetPed);
            if (foPed != null) {
                CurrentDisplayPed = foPed.Ped;
                CurrentDisplayString = foPed.Flavor.Name;
            }
            else {
                CurrentDisplayPed = ped;
                CurrentDisplayString = "(Unidentified)";
            }
        }

        /// <summary>
        /// Builds the subtitle shown for aiming the petrol can at a living ped; the wording depends
        /// on gender, and any gender other than Male gets the second phrase.
        /// </summary>
        private string GetPetrolCanMessage(Ped ped) {
            System.Text.StringBuilder message = new System.Text.StringBuilder();

            message.Append("You're seriously considering ~r~pouring gas~s~ all over ");

            if (ped.Gender == GTA.Gender.Male) { message.Append("this dude"); }
            else { message.Append("the lady"); }
            message.Append("?\n(gas pouring coming soon)");

            return message.ToString();
        }

        /// <summary>
        /// Starts a session only when the player is out of conversation and not ragdolled. Unarmed,
        /// projectile, tear gas and petrol can each end with a subtitle instead. A vehicle under
        /// the crosshair takes priority: its living driver becomes the target, and if there is none
        /// the ped branch is never tried, so nothing happens.
        /// </summary>
        public void TryEnterVats() {
            if (!Core.Dialogue.InConversation && !Game.Player.Character.IsRagdoll) {

                if (Game.Player.Character.Weapons.Current.Hash == WeaponHash.Unarmed) { UI.ShowSubtitle("You need [for now] to equip a weapon to use ~r~VATS!"); return; }
                if (WeaponType.IsProjectile(Game.Player.Character.Weapons.Current.Hash)) { UI.ShowSubtitle("Sadly, projectiles do not yet work with ~r~VATS."); return; }
                if (WeaponType.IsTearGas(Game.Player.Character.Weapons.Current.Hash)) { UI.ShowSubtitle("Sadly, projectiles do not yet work with ~r~VATS."); return; }
                if (Game.Player.Character.Weapons.Current.Hash == WeaponHash.PetrolCan) {
      
                    if (Core.Raycaster.HitPed != null && Core.Raycaster.HitPed.IsAlive) {
                        UI.ShowSubtitle(GetPetrolCanMessage(Core.Raycaster.HitPed));
                        return;
                    }
                    else {
                        UI.ShowSubtitle("Are you fucking serious?");
                        return;
                    }
                }
                if (Core.Raycaster.HitVehicle != null) {

                    //Check that the vehicle has a driver.
                    if (Core.Raycaster.HitVehicle.GetPedOnSeat(VehicleSeat.Driver) != null) {
                        var driver = Core.Raycaster.HitVehicle.GetPedOnSeat(VehicleSeat.Driver);

                        if (driver.IsInVehicle(Core.Raycaster.HitVehicle)) {

                            //Don't kill them if they are dead.
                            if (driver.IsAlive) {
                                ToggleActive(driver, true);
                                return;
                            }
                        }
                    }
                }
                else if (Core.Raycaster.HitPed != null) {
                    // A ped with no person record is never protected; a known ped is skipped when
                    // it is a questgiver or bodyguard, and entry then does nothing without any
                    // message.
                    var isProtected = false;
                    //Quest givers and bodyguards are not targeted.
                    var person = Core.Sp.GetPersonFromPed(Core.Raycaster.HitPed);
                    if (person != null) {
                        if (person.Relations.RelationshipWithPlayer == Relationship.Questgiver || person.Relations.RelationshipWithPlayer == Relationship.Bodyguard) {
                            isProtected = true;
                        }
                    }
                    if (!isProtected) {
                        Core.VATS.ToggleActive(Core.Raycaster.HitPed, true);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Retargets inside a running session without clearing queued points. The camera, HUD,
        /// shown name and spending cap all follow the new ped, while limbTarget stays as it was.
        /// FoVZoom is applied once here for an immediate step toward the zoom for the new distance.
        /// </summary>
        private void SwitchTarget(Ped ped) {
            Core.Audio.PlayCustomSound(CustomSound.VATSswitch);
            targeting = true;
            targetPed = ped;
            FoVZoom();
            
            CurrentDisplayTarget = targetPed;
            SetDisplayString(targetPed);
            vatsHelp.RefreshPedName(targetPed, new WorldEventArgs());

            World.RenderingCamera = cam;
            cam.PointAt(VatsInfo.GetLimbsLoc(targetPed, limbTarget));

            hud.SetPositions(targetPed);
            hud.ToggleAll(true);


            // The cap comes from the current clip, and vatSpots.Count counts points already queued
            // on other peds, so those points use up part of it.
            spendingAmount = Game.Player.Character.Weapons.Current.AmmoInClip;
        }

        /// <summary>
        /// Entering needs a ped and player control. Leaving is allowed while active even though
        /// targeting takes control away. The exit path undoes what entry set: time scale, alpha,
        /// rendering camera, HUD and the first ped's persistence, and it empties both queues.
        /// </summary>
        public void ToggleActive(Ped ped, bool state) {

            if (Game.Player.CanControlCharacter || _active) {
                if (state && ped != null) {

                    Game.TimeScale = 0.1f;

                    if (ped != null) {
                        // Left and right cycling through the nearby list starts from index 0.
                        currentIndex = 0;
                        Shortcuts.StartScreenEffect(ScreenEffect.SwitchShortNeutralIn, 2000);
                        Shortcuts.StartScreenEffect(ScreenEffect.SwitchSceneNeutral);
                        vatsHelp.Active = true;

                        Core.Audio.PlayCustomSound(CustomSound.VATSin);
                        targeting = true;
                        targetPed = ped;

                        initialPed = ped;

                        // Exit undoes this with SetVatsPed(null) and calls FinalizeSelection;
                        // ScrollLeftRight reads TargetManager.NearbyPeds.
                        Core.TargetManager.SetVatsPed(ped);                       
                        Core.TargetManager.CreateSelection();
                        // Saved before persistence is forced, so exit can restore the ped's own
                        // value.
                        initialPedPersistence = ped.IsPersistent;
                        initialPed.IsPersistent = true;

                        CurrentDisplayTarget = targetPed;  
                        SetDisplayString(targetPed);

                       

                        GTA.Game.Player.Character.Weapons.CurrentWeaponObject.Alpha = 0;
                        vatsHelp.RefreshPedName(targetPed, new WorldEventArgs());





                        vatSpots.Clear();
                        

                        // Player and weapon stay invisible until Perform or exit calls ResetAlpha.
                        GTA.Game.Player.Character.Alpha = 0;

                        World.RenderingCamera = cam;
                        // Each session begins aimed at the head.
                        limbTarget = Limb.Head;

                        cam.PointAt(VatsInfo.GetLimbsLoc(targetPed, limbTarget));

                        _active = state;

                        hud.SetPositions(targetPed);
                        hud.ToggleAll(true);
                        spendingAmount = Game.Player.Character.Weapons.Current.AmmoInClip;
                        // Rounds fired since the last session must not count as a shot of this one.
                        lastAmmo = Game.Player.Character.Weapons.Current.Ammo;

                        Random random = new Random(DateTime.Now.Millisecond);
                        x = random.Next(15, 15);
                        y = random.Next(10, 20);
                    }
                    else {
                        targeting = false;
                        state = false;
                    }
                }
                // Every exit in this class reaches this branch through ToggleActive(null, false).
                if (!state) {
                    Game.Player.Character.Weapons.CurrentWeaponObject.ResetAlpha();
                    FiredAt = null;
                    Shortcuts.StopScreenEffect(ScreenEffect.SwitchSceneNeutral);

                    CurrentDisplayPed = null;


                    Core.TargetManager.SetVatsPed(null);
                    shotCount = 0;
                    firing = false;
                    targeting = false;
                    camOnTarget = false;
                    shot = false;
                    // initialPed is still the ped from entry, even if SwitchTarget or firing has
                    // since changed targetPed.
                    initialPed.IsPersistent = initialPedPersistence;
                    _setRot = false;

                    // Hands speed, control and the view back to the player; the switch-off block
                    // in Update sets the time scale again on the next tick.
                    Game.TimeScale = 1f;
                    Game.Player.Character.Task.ClearAllImmediately();
                    Game.Player.CanControlCharacter = true;
                    World.RenderingCamera = null;
                    hud.ToggleAll(false);
                    Game.Player.Character.ResetAlpha();


                    _active = state;

                    cameraPullIn = 0;
                    finishedQueued = false;
                    vatSpots.Clear();
                    vatsHelp.Active = false;

                    // Dead peds within 30 units of the player are unfrozen and given a small push
                    // along their own Y axis.
                    Ped[] nearbyPeds = World.GetNearbyPeds(Game.Player.Character, 30);
                    for (int i = 0; i < nearbyPeds.Length; i++) {
                        if (nearbyPeds[i].IsDead) {
                            nearbyPeds[i].FreezePosition = false;
                            nearbyPeds[i].ApplyForceRelative(new Vector3(0f, 1f, 0f));
                        }
                    }
                    finalizedVats.Clear();
                    Core.TargetManager.FinalizeSelection();
                }

                // Set on entry as well as exit, but Update acts on it only once _active is false,
                // so in effect it marks a pending switch-off.
                switchingOff = true;


            }
        }

        public int SpendingAmount { get { return spendingAmount; } }

        /// <summary>
        /// Called on every tick: while active it zooms toward the distance-based field of view, and
        /// after exit it widens back toward 50, each until its end step clears
        /// _activeFoVTransition.
        /// </summary>
        private void HandleFoV() {
            if (_activeFoVTransition) {
                if (!_active) {
                    FoVRestore();
                }
                else {
                    FoVZoom();
                }
            }
        }

        /// <summary>
        /// Lowers the field of view by a step chosen from the player-to-target distance and stops
        /// at the step value itself. At 10 units the step is 10, so 50 goes 40, 30, 20, 10 and
        /// stays at 10; at 2 units the step is 25, so 50 goes to 25 and stops; beyond 60 units it
        /// ends at 2.
        /// </summary>
        private void FoVZoom() {

            float dist = Game.Player.Character.Position.DistanceTo(targetPed.Position);
            int step = 2;
            if (dist < 60) {
                step = 5;
            }
            if (dist < 15) {
                step = 10;
            }
            if (dist < 8) {
                step = 10;
            }
            if (dist < 3) {
                step = 25;
            }
            
            if (cam.FieldOfView > step) {
                cam.FieldOfView -= step;
            }
            else {
                cam.FieldOfView = step;
                _activeFoVTransition = false;
            }
        }

        /// <summary>
        /// Adds 3 per tick up to 50: from 10 it reaches 49 after 13 ticks, overshoots to 52, and on
        /// the next tick is set to 50 and the transition ends.
        /// </summary>
        private void FoVRestore() {

            if (cam.FieldOfView < 50) {
                cam.FieldOfView += 3;
            }
            else {
                cam.FieldOfView = 50;
                _activeFoVTransition = false;
            }
        }

        /// <summary>
        /// FiringTotalShot is the queue length at Perform; FiringCurrentShot counts each shot
        /// OnShotFired handles, starting from 0 at Perform.
        /// </summary>
        public int FiringCurrentShot { get; private set; }
        public int FiringTotalShot { get; private set; }


        /// <summary>
        /// Rounds detected this session; compared with registeredShots to end firing, and reset at
        /// Perform.
        /// </summary>
        int shotsFired;
        int currentAmmo;

        /// <summary>
        /// switchTick counts ticks on the target camera since the last shot, and at 50 a sniper
        /// returns to the behind-player camera; camSet goes false after each shot so FixCamera
        /// places the camera once.
        /// </summary>
        int switchTick;
        bool camSet;



        /// <summary>
        /// hold turns on once the add input has been held past 30 counted ticks and then adds a
        /// point on every tick; returnTick counts ticks after the last queued shot; currentIndex is
        /// the zero-based position in TargetManager.NearbyPeds; registeredShots is the number of
        /// points queued at Perform.
        /// </summary>
        bool hold;
        int holdTick;
        int returnTick;
        int currentIndex;
        int registeredShots;

        public bool LookingAtTarget { get { return camOnTarget; } }
        public Ped CurrentDisplayPed { get; set; }

        /// <summary>
        /// Called by CheckIfFired for each detected round. targetPed and the display are set from
        /// the entry just fired at, before it moves to finalizedVats. With two points A and B: the
        /// first shot pops A; the second pops B and appends FINISHED on the player's head; a third
        /// detected round would pop FINISHED and exit.
        /// </summary>
        private void OnShotFired() {
            camSet = false;

            // GenerateAccuracy(20) gives -2 to 2 per axis (-20..19 divided by 8) and also writes
            // offX, offY and offZ, which FixCamera reads; when targetPed is set, the
            // distance-based call below overwrites them.
            randomLoc = GenerateAccuracy(20);
            FiringCurrentShot++;
            PedToBone finishedSpot = new PedToBone();

            if (vatSpots.Count > 0) {


                if (vatSpots[0].Ped.Exists()) {
                    targetPed = vatSpots[0].Ped;  //Updates shot target to show NEXT shot.
                }

                CurrentDisplayString = vatSpots[0].Name;
                CurrentDisplayLimb = vatSpots[0].Limb;
                if (vatSpots[0].Ped != null) {
                    CurrentDisplayPed = vatSpots[0].Ped; //Updates shot target to show NEXT shot.
                }


                finalizedVats.Add(vatSpots[0]);
                vatSpots.RemoveAt(0);

                if (vatSpots.Count > 0) {
                    thisShot = VatsInfo.GetLimbsLoc(vatSpots[0].Ped, vatSpots[0].Limb);
                }
                else if (!finishedQueued) {
                    finishedSpot.Limb = Limb.Head;
                    finishedSpot.Ped = Game.Player.Character;
                    finishedSpot.Name = "FINISHED";
                    finishedSpot.WasPersistent = finishedSpot.Ped.IsPersistent;
                    vatSpots.Add(finishedSpot);
                    finishedQueued = true;
                }
                else {
                    ToggleActive(null, false);
                }

            }
            if (targetPed != null) {
                // A target 40 units away gives each axis -5 to 4; one under 1 unit gives 0, since
                // Next(0, 0) returns 0.
                nextAccuracyOffset = GenerateAccuracy((int)(Game.Player.Character.Position.DistanceTo(targetPed.Position))); 
            }



            shotCount++;
            // Each shot switches the firing view to the target camera and restarts the sniper's
            // 50-tick count.
            camOnTarget = true;
            switchTick = 0;
        }

        /// <summary>
        /// Counts a shot only when total Ammo fell by exactly one since the previous tick: 30 then
        /// 29 counts, 30 then 28 does not, and lastAmmo is updated either way. It reads
        /// vatSpots[0], so a detected round needs a non-empty queue.
        /// </summary>
        private void CheckIfFired() {

            shootWeap = Game.Player.Character.Weapons.Current;
            currentAmmo = shootWeap.Ammo;

            if (lastAmmo == currentAmmo + 1) {

                if (vatSpots[0].Ped != null) {
                    FiredAt = vatSpots[0].Ped;
                }
                OnShotFired();
                shotsFired++;
            }
            lastAmmo = currentAmmo;
        }

        public int CurrentShot { get; private set; }

        public bool Firing { get { return firing; } }
        public bool Targeting { get { return targeting; } }

        public string CurrentDisplayString { get; set; }
        public Ped CurrentDisplayTarget { get; private set; }
        public Ped FiredAt { get; private set; }

        /// <summary>
        /// Each tick runs shot detection and the fall-over check first, then the field of view,
        /// then either targeting input and camera or the firing sequence, and last the one-time
        /// switch-off cleanup; the tick argument is not read.
        /// </summary>
        protected override void Update(int tick) {


   
            if (_active) {

                if (!Game.Player.Character.IsUpright || Game.Player.Character.IsRagdoll) {
                    ToggleActive(null, false);
                }
                CheckIfFired();
            }
            else {
                shotCount = 0;
            }
            HandleFoV();


            if (_active && targetPed != null) {
                // Kept true so HandleFoV keeps zooming on the next tick; after exit the same flag
                // drives the widening back to 50.
                _activeFoVTransition = true;

                movingLimb = VatsInfo.GetLimbsLoc(targetPed, limbTarget);

                if (!firing) {

                    if (Core.InputSource == InputSource.KeyboardMouse) {

                        // Once holding has turned hold on, a point is added on every tick until
                        // the cap is reached.
                        if (Game.IsControlJustPressed(0, GTA.Control.Attack) || hold) {

                            PointSpendStart();
                        }
                        if (Game.IsControlPressed(0, GTA.Control.Attack)) {
                            PointSpendHold();
                        }
                        if (Game.IsControlJustReleased(0, GTA.Control.Attack)) {

                            PointSpendRelease();
                        }
                        if (Game.IsControlJustReleased(0, GTA.Control.SelectWeapon)) {
                            PointRemoveRelease();
                        }

                    }
                    else {
                        // On a controller, Attack and Aim add and remove points only when no
                        // dedicated key is bound for that action.
                        if (!usePointSpendKey) {

                            if (Game.IsControlJustPressed(0, GTA.Control.Attack) || hold) {
                                PointSpendStart();
                            }
                            if (Game.IsControlPressed(0, GTA.Control.Attack)) {
                                PointSpendHold();
                            }
                            if (Game.IsControlJustReleased(0, GTA.Control.Attack)) {
                                PointSpendRelease();
                            }
                        }
                        if (!usePointRemoveKey) {
                            if (Game.IsControlJustReleased(0, GTA.Control.Aim)) {
                                PointRemoveRelease();
                            }
                        }

                    }


                    // Control stays off for the whole targeting phase, and ToggleActive's exit
                    // path gives it back.
                    Game.Player.CanControlCharacter = false;
                    hud.SetPositions(targetPed);
                    // The camera aims 0.15 below the limb and sits 0.4 below the gameplay camera;
                    // both are recomputed on every tick, so the view follows a moving target.
                    cam.PointAt(movingLimb + new Vector3(0, 0, -0.15f));

                    Game.TimeScale = 0.1f;

                    cam.Position = GameplayCamera.Position + new Vector3(0, 0, -0.4f);
                    if (!_setRot) {
                        cam.Rotation = GameplayCamera.Rotation;
                        _setRot = true;
                    }
                }
                else //Firing mode.
                {
                    // In firing, a shoot task at the head entry is reissued every few ticks (see
                    // shootTick), and the camera alternates between the player and the target.
                    Game.TimeScale = 0.1f;

                    if (shootTick > 500) {
                        //Generate the next location to shoot at.

                        if (vatSpots.Count > 0 && !finishedQueued) {

                            if (vatSpots[0].Ped != null && vatSpots[0].Ped.Exists()) {
                                if (WeaponType.IsSniper(shootWeap.Hash)) {
                                    Game.Player.Character.Task.ShootAt(VatsInfo.GetLimbsLoc(vatSpots[0].Ped, vatSpots[0].Limb));
                                }
                                else {
                                    Game.Player.Character.Task.ShootAt(VatsInfo.GetLimbsLoc(vatSpots[0].Ped, vatSpots[0].Limb));
                                }
                            }
                        }
                        else if (!finishedQueued) {

                            Game.Player.Character.Task.ClearAll();
                        }
                        shootTick = 496;
                    }
                    else {
                        shootTick++;
                    }


                    // A sniper returns to the behind-player camera after 50 ticks on the target;
                    // other weapons stay on the target until the next shot.
                    if (switchTick == 50 && WeaponType.IsSniper(shootWeap.Hash)) {
                        camOnTarget = false;
                    }

                    // Behind-player view, used before the first detected shot and after the sniper
                    // count runs out; time runs faster here, at 0.2, or 0.5 with a sniper.
                    if (!camOnTarget) {

                        CurrentDisplayString = "- TARGETING -";

                        Shortcuts.StopScreenEffect(ScreenEffect.SwitchSceneNeutral);
                        Function.Call(Hash.END_REPLAY_EFFECTS);

                        if (!WeaponType.IsSniper(shootWeap.Hash)) {
                            Game.TimeScale = 0.2f;
                        }
                        else {
                            Game.TimeScale = 0.5f;
                        }
                        // cameraPullIn is capped at 5, so the camera offset from the player stays
                        // between (3, -7, 0) and (2.75, -2, 0).
                        if (cameraPullIn > 5) { cameraPullIn = 5; }
                        cam.Position = Game.Player.Character.GetOffsetInWorldCoords(new Vector3(3 - (cameraPullIn / 20), -7 + cameraPullIn, 0));

                        // On the first tick after a shot, FixCamera replaces the position just
                        // set; from the next tick on, the player-relative offset applies again.
                        if (!camSet) {
                            FixCamera(Game.Player.Character);
                        }

                        cam.PointAt(Game.Player.Character.GetBoneCoord(Bone.IK_Head) + new Vector3(0, 0, -0.15f));
                        cam.Rotation = Vector3.Zero;
                        cam.FieldOfView = 25;
                    }
                    else {
                        // Target view: speed follows customTimeScale, which left and right move
                        // between 0.1 and 0.3 during firing.
                        Game.TimeScale = customTimeScale;

                        if (!camSet) {
                            // Places the camera once near the ped just fired at, using the offsets
                            // OnShotFired generated.
                            FixCamera(targetPed);
                        }

                        cam.Rotation = GameplayCamera.Rotation;
                        cam.PointAt(VatsInfo.GetLimbsLoc(targetPed, CurrentDisplayLimb) + new Vector3(0, 0, -0.15f));


                        cam.FieldOfView = 25;
                        switchTick++;
                    }

                    if (Game.Player.Character.IsShooting) {
                        shootWeap = Game.Player.Character.Weapons.Current;

                        if (!shot) {

                            startingShootWeapAmmo = shootWeap.AmmoInClip;
                            shot = true;
                        }
                    }

                    // The kill effect starts at most once per session; the switch-off block stops
                    // it and clears _activeEffect.
                    if (targetPed != null) {
                        if (targetPed.IsDead) {
                            if (firing && !_activeEffect) {
                                _activeEffect = true;

                                //Initial proc'ing effect.
                                effect = ScreenEffect.HeistCelebToast;
                                Shortcuts.StartScreenEffect(effect, 3);
                            }
                        }
                    }
                    // Once as many rounds have been detected as points were queued at Perform,
                    // tasks are cleared on every tick and the session ends on the 111th such tick.
                    if (shotsFired == registeredShots && firing) 
                        { 
                        Game.Player.Character.Task.ClearAll();
                        returnTick++;
                        if (returnTick > 110) {
                            registeredShots = 0;
                            shotsFired = 0;
                            returnTick = 0;


                            ToggleActive(null, false);
                            return;
                        }
                    }
                }
            }

            // Runs on the first tick after exit: it restores normal speed, hides the help and
            // stops the kill effect.
            if (!_active && switchingOff) {
                Game.TimeScale = 1;
                vatsHelp.Active = false;

                Shortcuts.StopScreenEffect(effect);
                    _activeEffect = false;
                    switchingOff = false;

            }

        }


        public PedToBone CurrentPTB { get; set; }

        /// <summary>
        /// Acts only during targeting with a dedicated add key: each key-down both adds a point and
        /// advances the hold count, and the release in OnKeyUp resets the count.
        /// </summary>
        public void OnKeyDown(KeyEventArgs e) {
            if (_active && targetPed != null) {

                if (!firing) {
                    if (usePointSpendKey) {
                        if (e.KeyCode == SettingsManager.VatsPointAdd) {

                            PointSpendStart();

                        }
                        if (e.KeyCode == SettingsManager.VatsPointAdd) {

                            PointSpendHold();

                        }
                    }
                }

            }

        }

        /// <summary>
        /// Counts the FINISHED entry once it has been queued.
        /// </summary>
        public int HowManySpots { get { return vatSpots.Count; } }

        /// <summary>
        /// One-based for display; currentIndex itself is zero-based.
        /// </summary>
        public int CurrentIndex { get { return currentIndex + 1; } }
        //Key Release Events


        public void OnKeyUp(KeyEventArgs e) {
            // Left and right work in both phases, switching peds while targeting and changing
            // speed while firing; the other keys act only during targeting.
            if (_active && targetPed != null) {

                if (e.KeyCode == SettingsManager.VatsLeft || e.KeyCode == SettingsManager.VatsRight) {
                    if (e.KeyCode == SettingsManager.VatsLeft) {
                        ScrollLeftRight(false);
                    }
                    else {
                        ScrollLeftRight(true);
                    }
                }



                if (targeting && !firing) {

                    if (usePointRemoveKey) {
                        if (e.KeyCode == SettingsManager.VatsPointRemove) {

                            PointRemoveRelease();
                        }
                    }

                    if (usePointSpendKey) {
                        if (e.KeyCode == SettingsManager.VatsPointAdd) {

                            PointSpendRelease();
                        }
                    }

                    if (e.KeyCode == SettingsManager.VatsUp || e.KeyCode == SettingsManager.VatsDown) {

                        if (e.KeyCode == SettingsManager.VatsUp) {
                            ScrollUp();
                        }
                        else {
                            ScrollDown();
                        }

                        // A limb change plays a sound and re-aims the camera at once instead of
                        // waiting for the next Update.
                        Core.Audio.PlayCustomSound(CustomSound.VATSdiff);
                        if (targetPed != null) {
                            movingLimb = VatsInfo.GetLimbsLoc(targetPed, limbTarget);
                            cam.PointAt(movingLimb);
                        }
                        else {
                            cam.StopPointing();
                        }
                    }

                    if (e.KeyCode == SettingsManager.VatsPerform) {
                        Perform();
                    }
                }
            }
        }
        public bool CheckTargetMode() //Used in dialogue.
        {
            if (_active && targetPed != null && !firing) {
                return true;
            }
            return false;
        }

        public void ScrollUp() {
            limbTarget = VatsInfo.CycleLimb(limbTarget, false);
        }

        public void ScrollDown() {
            limbTarget = VatsInfo.CycleLimb(limbTarget, true);
        }
        //GET LIST OF NEARBY PEDS.
        //TABBING GOES THROUGH LIST.

        public void ScrollLeftRight(bool right) { //Dunno why I did it like this, but I am a bit lazy when it comes to dealing with the div 360.
            // While targeting, steps currentIndex through TargetManager.NearbyPeds: with 3 peds,
            // right from 2 goes to 0 and left from 0 goes to 2. An empty list does nothing.
            if (!firing) {
                if (Core.TargetManager.NearbyPeds.Count == 0) return;
                int prev = currentIndex;
                if (right) {

                    currentIndex++;
                }
                else {

                    currentIndex--;
                }

                // Index wraps at both ends of the nearby list.
                if (currentIndex < 0) {
                    currentIndex = Core.TargetManager.NearbyPeds.Count - 1;
                }
                if (currentIndex > Core.TargetManager.NearbyPeds.Count - 1) {
                    currentIndex = 0;
                }

                if (prev != currentIndex) {
                    Core.Audio.PlayCustomSound(CustomSound.VATSswitch);
                }

                // A null entry falls back to the first ped; if that is null too, the target stays
                // as it was.
                if (Core.TargetManager.NearbyPeds[currentIndex] != null) {
                    SwitchTarget(Core.TargetManager.NearbyPeds[currentIndex]);
                }
                else {
                    if (Core.TargetManager.NearbyPeds[0] != null) {
                        SwitchTarget(Core.TargetManager.NearbyPeds[0]);
                    }
                }

            }
            else //Key Binds for Speed during firing mode.
            {
                // While firing, each press moves customTimeScale by 0.1 within 0.1 to 0.3: from
                // 0.3 a right press computes 0.4 and stores 0.3.
                if (_active) {
                    float newTimeScale;
                    if (right) {
                        newTimeScale = customTimeScale += 0.1f;
                    }
                    else {
                        newTimeScale = customTimeScale -= 0.1f;
                    }

                    if (newTimeScale > 0.3f) { newTimeScale = 0.3f; }
                    if (newTimeScale < 0.1f) { newTimeScale = 0.1f; }
                    customTimeScale = newTimeScale;
                }
            }
        }
        /// <summary>
        /// Appends a point for the current ped and limb while the queue is below spendingAmount;
        /// otherwise only the full sound plays, so with 6 rounds in the clip the seventh press adds
        /// nothing. The entry stores the ped's current IsPersistent and a name from Core.Sp or
        /// "(Unidentified)".
        /// </summary>
        public void PointSpendStart() {
            holdTick++;

            var spot = new PedToBone();

            if (vatSpots.Count < spendingAmount) {

                Core.Audio.PlayCustomSound(CustomSound.VATSselect);

                spot.Limb = limbTarget;
                spot.Ped = targetPed;
                spot.WasPersistent = targetPed.IsPersistent;

                FOPersonBase person = Core.Sp.GetPersonFromPed(spot.Ped);
                if (person != null) {
                    spot.Name = person.Flavor.Name;
                }
                else {
                    spot.Name = "(Unidentified)";
                }

                vatSpots.Add(spot);
            }
            else {
                Core.Audio.PlayCustomSound(CustomSound.VATSfull);
            }
        }
        /// <summary>
        /// holdTick also rises in PointSpendStart, so it goes up by two on ticks where a point is
        /// added; hold turns on once it passes 30.
        /// </summary>
        public void PointSpendHold() {
            holdTick++;
            if (holdTick > 30) {
                hold = true;
            }
        }
        public void PointSpendRelease() {

            holdTick = 0;
            hold = false;
        }
        /// <summary>
        /// Removes the most recently added point; the back sound plays only if something was
        /// removed.
        /// </summary>
        public void PointRemoveRelease() {
            int countBefore = vatSpots.Count;

            if (vatSpots.Count > 0) {
                vatSpots.RemoveAt(vatSpots.Count - 1);

            }

            if (countBefore != vatSpots.Count) {
                Core.Audio.PlayCustomSound(CustomSound.VATSback);
            }
        }

        /// <summary>
        /// Starts firing only from targeting with at least one point. It fixes the shot count in
        /// FiringTotalShot and registeredShots, shows the player and weapon again, clears the
        /// character's tasks and hides the HUD.
        /// </summary>
        public void Perform() {

            if (targeting && !firing) {
                if (vatSpots.Count > 0) {
                    Game.Player.Character.Weapons.CurrentWeaponObject.ResetAlpha();
                    FiringCurrentShot = 0;
                    FiringTotalShot = vatSpots.Count;
                    shotsFired = 0;

                    Game.Player.CanControlCharacter = true;
                    // vatsAmount keeps the cap this queue was built under before spendingAmount is
                    // changed.
                    vatsAmount = spendingAmount;

                    registeredShots = vatSpots.Count;



                    spendingAmount = 3;


                    firing = true;
                    Game.Player.Character.ResetAlpha();

                    Game.Player.CanControlCharacter = false;
                    Game.Player.Character.Task.ClearAllImmediately();
                    targeting = false;

                    hud.ToggleAll(false);
                }
            }
        }

        public void Cancel() {

        }
        /// <summary>
        /// Polls controller buttons in control group 2 for presses just released:
        /// weapon-wheel-previous and headlight step left and right, phone and character wheel cycle
        /// limbs, skip-cutscene performs and reload exits. Keyboard and mouse input returns at
        /// once.
        /// </summary>
        public void SendXboxInput(InputSource source) {
            if (source == InputSource.KeyboardMouse) { return; }

            if (Function.Call<bool>(GTA.Native.Hash.IS_CONTROL_JUST_RELEASED, 2, (int)GTA.Control.WeaponWheelPrev)) {

                ScrollLeftRight(false);
            }
            if (Function.Call<bool>(GTA.Native.Hash.IS_CONTROL_JUST_RELEASED, 2, (int)GTA.Control.VehicleHeadlight)) {

                ScrollLeftRight(true);
            }
            if (Function.Call<bool>(GTA.Native.Hash.IS_CONTROL_JUST_RELEASED, 2, (int)GTA.Control.Phone)) {
                ScrollUp();
            }
            if (Function.Call<bool>(GTA.Native.Hash.IS_CONTROL_JUST_RELEASED, 2, (int)GTA.Control.CharacterWheel)) {
                ScrollDown();
            }
            if (Function.Call<bool>(GTA.Native.Hash.IS_CONTROL_JUST_RELEASED, 2, (int)GTA.Control.SkipCutscene)) {
                Perform();
            }

            if (Function.Call<bool>(GTA.Native.Hash.IS_CONTROL_JUST_RELEASED, 2, (int)GTA.Control.Reload)) {
                ToggleActive(null, false);
            }

        }

        bool ShotFired(int prev, int now) {
            if (now == prev - 1) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Places the camera near camTarget once per shot, using the offsets GenerateAccuracy last
        /// wrote plus random terms, then sets camSet so the next ticks leave the position alone. In
        /// a vehicle the point is raised, by a further 3 units or so when the target is over 10
        /// units above ground.
        /// </summary>
        void FixCamera(Ped camTarget) {

            // The fixed seeds give the same values on every call; only jitter and the in-vehicle
            // heights vary with time.
            Random seededRandom = new Random(1261);
            int forwardOffset = seededRandom.Next(-20, 20);

            Random timeRandom = new Random(DateTime.Now.Millisecond);
            int jitter = timeRandom.Next(-5, 10);

            Vector3 place;
            if (camTarget.IsInVehicle()) {
                Random vehicleRandom = new Random((int)DateTime.Now.Ticks);
                if (camTarget.HeightAboveGround > 10) {
                    // With offX 2, offY 4, offZ -6 and jitter 0, the local offset is (2, 1 +
                    // forwardOffset + 11, 1.4), plus 0 to 5 more height from the vehicle draw.
                    place = camTarget.GetOffsetInWorldCoords(new Vector3(offX / 1f + jitter, offY / 4 + forwardOffset + 11, Math.Abs(offZ / 6) + (offX / 5) - jitter) + new Vector3(0, 0, 3 + vehicleRandom.Next(-3, 3)));

                }
                else {
                    place = camTarget.GetOffsetInWorldCoords(new Vector3(offX / 1f + jitter, offY / 4 + vehicleRandom.Next(-1, 7), Math.Abs(offZ / 6) + (offX / 5)) + new Vector3(0, 0, 1.3f));

                }




            }
            else {

                // With offX 1, offY 8 and jitter 2, the local offset is (3, forwardOffset + 3, 0).
                place = camTarget.GetOffsetInWorldCoords(new Vector3(offX / 1f + jitter, offY / 4 + forwardOffset - 1f + jitter, 0));
            }
            World.Raycast(place, camTarget.Position, IntersectOptions.Map);

            float realGround = World.GetGroundHeight(place);
            // groundOffset is an absolute gap, so aboveGround lies that far plus 0.5 above place
            // whether place was above or below the ground.
            float groundOffset = Math.Abs(realGround - place.Z);

            Vector3 aboveGround = place + new Vector3(0, 0, groundOffset + 0.5f);

            World.Raycast(aboveGround, Vector3.WorldUp * 100, IntersectOptions.Everything);



            // Only on foot: a place below the ground moves to the next sidewalk position near
            // aboveGround, and if the target stands 0.5 to 1.5 above ground and below that point,
            // the camera drops to the target's Z.
            if (place.Z < realGround && !camTarget.IsInVehicle()) {
                place = World.GetNextPositionOnSidewalk(aboveGround);
                float targetHeight = Function.Call<float>(Hash.GET_ENTITY_HEIGHT_ABOVE_GROUND, camTarget);
                if (targetHeight > 0.5f && targetHeight < 1.5f && camTarget.Position.Z < place.Z) {
                    place = new Vector3(place.X, place.Y, camTarget.Position.Z);
                }
            }

            cam.Position = place;

            camSet = true;
        }


        /// <summary>
        /// Draws each axis from -dist to dist - 1, divides it by 8 with integer truncation and
        /// stores the result in offX, offY and offZ as well as returning it. The three generators
        /// share one tick count with different seed offsets, so the axes differ, but two calls with
        /// the same dist in the same tick return the same vector.
        /// </summary>
        Vector3 GenerateAccuracy(int dist) {
            Random ranA = new Random((int)DateTime.Now.Ticks);
            Random ranB = new Random((int)DateTime.Now.Ticks + 382);
            Random ranC = new Random((int)DateTime.Now.Ticks - 191);
            int a1 = ranA.Next(-dist, dist);
            int a2 = ranB.Next(-dist, dist);
            int a3 = ranC.Next(-dist, dist);

            offX = (a1 / 8);
            offY = (a2 / 8);
            offZ = (a3 / 8);

            return new Vector3(offX, offY, offZ);
        }

        /// <summary>
        /// Shared between GenerateAccuracy and FixCamera; they hold the last spread generated.
        /// </summary>
        float offX, offY, offZ;
        Vector3 randomLoc;
    }

}

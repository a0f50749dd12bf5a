/*
 * Lets the player carry a prop that follows the raycaster's hit point at ground height, rotate it,
 * and set it down. PickupObject or PickupOrDropObject store the prop and dim it to alpha 100, and
 * each Update then moves, rotates and freezes it. DropObject, the E key and PickupOrDropObject
 * only set foundSpot; the next Update does the release: full alpha, unfrozen unless Shift was
 * held, not persistent, and forgotten. The build-mode flag is only stored and exposed here.
 */
using System.Windows.Forms;
using GTA;
using GTA.Math;

namespace Zalnovel
{
    public class BuildMode : QuickUpdater
    {
        private Raycaster raycaster = Core.Raycaster;
        private bool foundSpot;
        private GTA.Prop tempProp;
        /// <summary>
        /// Selects the axis that ModifyRotation changes: 0 is X, 1 is Y, 2 is Z, cycled by
        /// NextRotateMode.
        /// </summary>
        private int rotateMode;
        /// <summary>
        /// Rotation counters in whole steps; OutputVec scales them by 10, so a counter of 3 becomes
        /// 30.
        /// </summary>
        private float rotateX;
        private float rotateY;
        private float rotateZ;
        /// <summary>
        /// Shift state from the last key-up; it decides whether a released prop stays frozen.
        /// </summary>
        private bool shift;
        private bool _buildModeOn;

        public GTA.Prop CurrentBuildModeProp => tempProp;

        public BuildMode()
        {
        }

        private void NextRotateMode()
        {
            // Wraps after 2, so the mode goes 0, 1, 2, 0; for example, 2 becomes 3 and is reset to
            // 0.
            ++this.rotateMode;
            if (this.rotateMode != 3)
                return;
            this.rotateMode = 0;
        }

        private void ResetRotations()
        {
            this.rotateX = 0.0f;
            this.rotateY = 0.0f;
            this.rotateZ = 0.0f;
        }

        /// <summary>
        /// Example: rotateX 2 and rotateY -1 give (20, -10, 0).
        /// </summary>
        private Vector3 OutputVec() => new Vector3(this.rotateX * 10f, this.rotateY * 10f, this.rotateZ * 10f);

        protected override void Update(int tick)
        {
            // Rotation input is read before the prop is placed, so angle changes show in the same
            // tick.
            this.Refresh();
            this.Rotate();
            if (Game.IsControlJustReleased(0, GTA.Control.Phone))
                this.NextRotateMode();
            if (this.tempProp != null)
            {
                // Re-set every tick while the prop is held, which also undoes the Y key's
                // MarkAsNoLongerNeeded on the next tick.
                this.tempProp.IsPersistent = true;
                if (!this.foundSpot)
                {
                    if (this.raycaster.IsHitting)
                    {
                        // Skips moving the prop when the ray hits the prop itself, so it is not
                        // placed on a point of its own surface.
                        if (this.raycaster.HitProp != this.tempProp)
                        {
                            // This first position only supplies X and Y for the ground query. The
                            // next line keeps the hit's X and Y and swaps Z for ground height: a
                            // hit at (10, 5, 3) over ground at 1.5 gives (10, 5, 1.5).
                            this.tempProp.Position = this.raycaster.HitLoc + new Vector3();
                            float groundHeight = World.GetGroundHeight(new Vector2(this.tempProp.Position.X, this.tempProp.Position.Y));
                            this.tempProp.Position = new Vector3(this.raycaster.HitLoc.X, this.raycaster.HitLoc.Y, groundHeight);
                        }
                        // Applied even when the ray hits the held prop, so rotation input still
                        // shows while its position stays put.
                        this.tempProp.Rotation = Quaternion.Identity.Axis + OutputVec();
                    }
                    // Frozen on every held tick, whether or not the ray hits, so the prop stays
                    // where it was last placed.
                    this.tempProp.FreezePosition = true;
                }
                else
                {
                    // Release branch. Counters reset so the next picked-up prop starts with no
                    // added rotation.
                    this.ResetRotations();
                    this.tempProp.FreezePosition = false;
                    // Shift held at the last key-up keeps the prop frozen where it stands;
                    // otherwise physics resumes and the small downward force settles it.
                    if (this.shift)
                        this.tempProp.FreezePosition = true;
                    this.tempProp.ApplyForce(new Vector3(0.0f, 0.0f, -0.01f));
                    this.tempProp.Alpha = 255;
                    this.tempProp.IsPersistent = false;
                    // With the reference cleared, later ticks skip the prop until a new pickup.
                    this.tempProp = null;
                    this.foundSpot = false;
                }
            }
        }

        private void ModifyRotation(bool increase)
        {
            if (increase)
            {
                switch (this.rotateMode)
                {
                    case 0:
                        ++this.rotateX;
                        return;
                    case 1:
                        ++this.rotateY;
                        return;
                    case 2:
                        ++this.rotateZ;
                        return;
                    // A mode outside 0 to 2 falls back to the X axis; the decrease branch does the
                    // same.
                    default:
                        ++this.rotateX;
                        return;
                }
            }
            else
            {
                switch (this.rotateMode)
                {
                    case 0:
                        --this.rotateX;
                        return;
                    case 1:
                        --this.rotateY;
                        return;
                    case 2:
                        --this.rotateZ;
                        return;
                    default:
                        --this.rotateX;
                        return;
                }
            }
        }

        private void Rotate()
        {
            // Checked each tick while held, so holding a control changes the counter by one step
            // (10 after scaling) per tick. Each step also moves Shortcuts.AwesomeInt by 5, and
            // holding both controls cancels out.
            if (Game.IsControlPressed(0, GTA.Control.SniperZoomInSecondary))
            {
                Shortcuts.AwesomeInt += 5;
                this.ModifyRotation(true);
            }
            if (!Game.IsControlPressed(0, GTA.Control.SniperZoomOutSecondary))
                return;
            Shortcuts.AwesomeInt -= 5;
            this.ModifyRotation(false);
        }

        public void OnKeyDown(KeyEventArgs e)
        {
        }

        public void OnKeyUp(KeyEventArgs e)
        {
            // E only sets foundSpot through DropObject; shift is stored just after, so the release
            // in the next Update sees this key-up's Shift state.
            if (e.KeyCode == Keys.E && this.tempProp != null)
                this.DropObject();
            this.shift = e.Shift;
            // Y keeps the prop held but turns it nearly transparent at alpha 25.
            if (e.KeyCode != Keys.Y || !(this.tempProp != null))
                return;
            this.tempProp.MarkAsNoLongerNeeded();
            this.tempProp.Alpha = 25;
        }

        public bool InBuildMode => this._buildModeOn;

        public void SetBuildMode(bool state) => this._buildModeOn = state;

        public void ToggleBuildMode() => this._buildModeOn = !this._buildModeOn;

        public void PickupObject(GTA.Prop prop)
        {
            // Ignored while a prop is already held; alpha 100 marks the held state and is set back
            // to 255 on release.
            if (!(this.tempProp == null))
                return;
            this.tempProp = prop;
            this.tempProp.Alpha = 100;
        }

        public void DropObject()
        {
            // A drop needs a ray hit, a held prop and no drop already pending.
            if (!this.raycaster.IsHitting || !(this.tempProp != null) || this.foundSpot)
                return;
            this.foundSpot = true;
        }

        public void PickupOrDropObject()
        {
            // Picks up the hit prop only when nothing is held; otherwise it falls through to the
            // same drop checks as DropObject.
            if (this.raycaster.HitProp != null && this.tempProp == null)
            {
                this.tempProp = this.raycaster.HitProp;
                this.tempProp.Alpha = 100;
            }
            else
            {
                if (!this.raycaster.IsHitting || !(this.tempProp != null) || this.foundSpot)
                    return;
                this.foundSpot = true;
            }
        }

        private void Refresh()
        {
        }
    }
}

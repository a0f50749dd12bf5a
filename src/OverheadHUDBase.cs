/*
 * Base for overhead labels tied to a game entity or a fixed world location, to be extended by
 * subclasses that override Update. It gives them a screen position just above a world point,
 * lifted by Offset, and a label alpha that fades with the rounded distance between the tracked
 * entity or location and the player's character. The entity is taken from an FOPersonBase in the
 * constructor, passed in directly, or set later through SetEntity.
 */
using System;
using GTA;
using GTA.Math;
using GTA.Native;
using Zalnovel;



namespace Zalnovel
{
    /// <summary>
    /// Base class for building point of interest style entities.
    /// deriving classes should call Entity ent or pass the entity back to the constructor, and override update for full functionality.  
    /// </summary>
    public abstract class OverheadHUDBase : QuickUpdater
    {
        protected Vector3 _loc;
        public Vector3 Loc
        {
            get { return _loc; }
            set { _loc = value; }
        }
        private bool useVector3Loc;

        protected Entity _entity;

        public Entity Entity
        {
            get { return _entity; }
        }
        protected FlavorComponent _flavor;

        public FlavorComponent Flavor
        {
            get { return _flavor; }
        }

        protected EntityBase _entBase;

        public int Offset { get; set; }
        public string Label { get; set; }

        protected bool _active;

        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        public void SetEntity(Entity ent)
        {
            _entity = ent;
        }

        /// <summary>
        /// Only an FOPersonBase supplies an entity here. For any other EntityBase, _entity stays
        /// null until SetEntity is called, and DistanceMath reads it.
        /// </summary>
        public OverheadHUDBase(EntityBase ent, FlavorComponent flav)
        {
            _entBase = ent;

            if (_entBase is FOPersonBase)
            {
                FOPersonBase actualBase = _entBase as FOPersonBase;
                _entity = actualBase.Ped;
            }
            _flavor = flav;
        }

        public OverheadHUDBase(Entity ent) { _entity = ent; }


        public OverheadHUDBase() { }

        protected Vector2 WorldToScreen2D(Vector3 pos, Vector3 dimensions)
        {
            OutputArgument outputX = new OutputArgument();
            OutputArgument outputY = new OutputArgument();
            // pos is a struct copy, so these shifts do not touch the caller's vector. It moves
            // back half the Y dimension and up 0.2 plus Offset.
            pos.Y -= dimensions.Y / 2;
            pos.Z += 0.2f + Offset;
            Function.Call(Hash.WORLD3D_TO_SCREEN2D, pos.X, pos.Y, pos.Z, outputX, outputY);
            UI.WorldToScreen(pos);
            float X = outputX.GetResult<float>();
            float Y = outputY.GetResult<float>();
            return new Vector2(X, Y);
        }

        /// <summary>
        /// The passed distance is replaced by the measured one. Examples: distance 2 gives 255 / 2
        /// * 2 = 255, capped to 135; distance 4 gives 127.5, which Math.Round takes to 128;
        /// distance 10 gives 51.
        /// </summary>
        protected int DistanceMath(float distance)
        {
            if (!useVector3Loc)
            {
                distance = (float)Math.Round(_entity.Position.DistanceTo(Game.Player.Character.Position));
            }
            else
            {
                distance = (float)Math.Round(_loc.DistanceTo(Game.Player.Character.Position));
            }
            // A rounded distance of 0 is taken as 1, so the closest label gets the full 135.
            int alpha = (int)Math.Round(255 / Math.Max(distance, 1f) * 2);

            if (alpha > 135)
            {
                alpha = 135;
            }
            else if (alpha < 0)
            {
                alpha = 0;
            }
            return alpha;
        }

    }
}

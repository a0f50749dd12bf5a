/*
 * Keeps one map blip for a person or vehicle entity. Create makes the blip at half scale, or only
 * recolours it if it is already shown. Update moves the blip onto the entity's position, so Update
 * must run after Create to place it. Visible is true from Create until Remove.
 */
using System;
using System.Collections.Generic;

using GTA;
using System.Windows.Forms;
using System.Drawing;

namespace Zalnovel {
    public class BlipComponent : ComponentBase {
        private FOPersonBase person;
        private FOVehicleBase vehicle;
        protected Blip _blip;
        public bool Visible { get { return _visible; } }
        public bool IsFlashing { get{ return(_blip.IsFlashing); } set { _blip.IsFlashing = value; }  }
        private bool _visible;

        public BlipComponent(EntityBase ent) : base(ent) {



            // The entity is kept in the field that matches its type; an entity of neither type
            // leaves both fields null.
            if (ent is FOPersonBase) {
                person = ent as FOPersonBase;
            }else if(ent is FOVehicleBase) {
                vehicle = ent as FOVehicleBase;
            }

        }

        public void Create(BlipColor color) {
            if (!_visible) {
                _blip = World.CreateBlip(GTA.Math.Vector3.Zero);
                _blip.Scale = 0.5f;
                _blip.Color = color;
                _visible = true;

            }
            else {
                _blip.Color = color;
            }

        }

        public void Remove() {
            _visible = false;
            _blip.Remove();
        }

        public void SetColor(BlipColor color) {
            _blip.Color = color;
        }

        public void Update() {
            if(_entityBase != null) {
                _blip.Position = _entityBase.Entity.Position;
            }
        }




    }
}

/*
 * Base for behaviour attached to one entity. The constructor hooks three private handlers to the
 * entity's event handler and marks the component active, and subclasses override OnUpdate,
 * OnRaycast and OnDeath, which run only while active. Death and Dispose both unhook all three
 * handlers. Death also drops the entity reference, and Dispose makes the component inactive. Once
 * Dispose has run, the death handler is gone, so OnDeath can no longer fire.
 */
using System;
namespace Zalnovel
{
    public abstract class ComponentBase
    {
        protected EntityBase _entityBase;
        protected bool _active;

        protected readonly FOPersonBase _person;
        protected readonly FOVehicleBase _vehicle;

        public bool Active
        {
            get { return _active; }
        }

        public ComponentBase(EntityBase entityBase) {
            _entityBase = entityBase;

            // At most one of _person and _vehicle is set, chosen by the entity's runtime type; for
            // any other entity type both stay null.
            if(_entityBase is FOPersonBase)
            {
                _person = _entityBase as FOPersonBase;
            } else if(_entityBase is FOVehicleBase)
            {
                _vehicle = _entityBase as FOVehicleBase;
            }

            _entityBase.EntityEventHandler.onRaycast += Raycast;
            _entityBase.EntityEventHandler.onUpdate += Update;
            _entityBase.EntityEventHandler.onDeath += Death;
            _active = true;
        }

        private void Update(object sender, EventArgs e) {
            if (_active)
                OnUpdate();
        }

        private void Raycast(object sender, EventArgs e) {
            if (_active)
                OnRaycast();
        }

        private void Death(object sender, EventArgs e) {
            _entityBase.EntityEventHandler.onRaycast -= Raycast;
            _entityBase.EntityEventHandler.onUpdate -= Update;
            _entityBase.EntityEventHandler.onDeath -= Death;
            // OnDeath can still reach _entityBase here because the reference is cleared only on
            // the next line.
            if (_active)
                OnDeath();
            _entityBase = null;
        }


        #region IDisposable Support
        private bool disposedValue = false;

        protected virtual void OnDeath() {

        }

        protected virtual void OnRaycast()
        {

        }

        protected virtual void OnUpdate() {

        }

        /// <summary>
        /// Unsubscribes from the entity's events, as at death, and stops the component.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (!disposedValue)
            {
                // After Death, _entityBase is null and the handlers are already unhooked, so only
                // the two flags change.
                if (_entityBase != null)
                {
                    _entityBase.EntityEventHandler.onRaycast -= Raycast;
                    _entityBase.EntityEventHandler.onUpdate -= Update;
                    _entityBase.EntityEventHandler.onDeath -= Death;
                }
                _active = false;
                disposedValue = true;
            }
        }

        public void Dispose() {
            Dispose(true);
        }
        #endregion
    }
}

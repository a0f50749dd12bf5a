/*
 * Exposes three events. Each matching method raises its event with itself as sender and null args,
 * and does nothing when the event has no subscribers. OnTick raises onUpdate.
 */
using GTA;
namespace Zalnovel
{
    public class EntityComponentManager
    {
        public event EntityEvent onDeath;

        public event EntityEvent onRaycast;

        public event EntityEvent onUpdate;

        public void OnDeath()
        {
            if (onDeath != null)
                this.onDeath(this, null);
        }
        public void OnRaycast()
        {
            if (onRaycast != null)
                this.onRaycast(this, null);
        }
        public void OnTick()
        {
            if (onUpdate != null)
                this.onUpdate(this, null);
        }
    }
}

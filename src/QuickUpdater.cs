using GTA.Math;


namespace Zalnovel
{
    /// <summary>
    /// An Updater that starts its tick count at zero and only runs Update each tick.
    /// </summary>
    public class QuickUpdater : Updater
    {
        /// <summary>
        /// A start tick of 0 is passed to Updater.
        /// </summary>
        public QuickUpdater() : base(0) { }

        /// <summary>
        /// Every Updater hook except Tick is sealed as a no-op; derived classes override Update,
        /// which runs on each Tick.
        /// </summary>
        protected sealed override void ActiveTick(int activeTick, int tick) {}

        protected sealed override void FirstActiveTick(int tick) { }

        protected sealed override void FirstInactiveTick(int tick) { }

        protected sealed override void FirstTick() { }

        protected sealed override void InactiveTick(int inactiveTick, int tick) { }

        protected sealed override void LongTick(int tick) { }

        protected sealed override void MediumTick(int tick) { }

        protected sealed override void ShortTick(int tick) { }

        protected sealed override void Tick(int tick) { Update(tick); }

        protected virtual void Update(int tick) { }

        protected sealed override void VeryLongTick(int tick) { }
    }
}

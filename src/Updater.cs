/*
 * Base class for objects that do periodic work. Each instance subscribes to Core.GlobalTick's
 * OnGlobalTick in its constructor, and each event runs OnTick once. OnTick drives the ten abstract
 * hooks that subclasses implement: interval callbacks, a per-call Tick, a first-call hook, and
 * active or inactive streaks.
 */
using System;

namespace Zalnovel
{
    public abstract class Updater
    {
        private bool _active;
        private int _activeTick;
        private int _inactiveTick;
        private readonly int _startTick;
        private int _tick;
        private int _globTick;
        private int shortTick;
        private int mediumTick;
        private int longTick;
        private int veryLongTick;

        protected abstract void VeryLongTick(int tick);
        protected abstract void LongTick(int tick);
        protected abstract void MediumTick(int tick);
        protected abstract void ShortTick(int tick);
        protected abstract void Tick(int tick);
        protected abstract void FirstTick();
        protected abstract void ActiveTick(int activeTick, int tick);
        protected abstract void InactiveTick(int inactiveTick, int tick);
        protected abstract void FirstActiveTick(int tick);
        protected abstract void FirstInactiveTick(int tick);

        /// <summary>
        /// startTick sets both the running counter and the value that FirstTick is compared
        /// against.
        /// </summary>
        protected Updater(int startTick = 0)
        {
            _tick = startTick;
            _startTick = startTick;
            Core.GlobalTick.OnGlobalTick += GlobalTick;
        }

        public void GlobalTick(object sender, EventArgs e)
        {
            _globTick++;
            OnGlobalTick(_globTick);
        }

        private void OnGlobalTick(int tick)
        {
            OnTick();
        }

        public void OnTick()
        {
            // An interval hook fires once _tick is more than its interval past that hook's last
            // run. Starting from tick 0, ShortTick first runs at 21, MediumTick at 48, LongTick at
            // 100 and VeryLongTick at 398. The markers start at 0, so a startTick above 397 fires
            // all four on the first call.
            if (shortTick + 20 < _tick)
            {
                ShortTick(_tick);
                shortTick = _tick;
            }
            if (mediumTick + 47 < _tick)
            {
                MediumTick(_tick);
                mediumTick = _tick;
            }
            if (longTick + 99 < _tick)
            {
                LongTick(_tick);
                longTick = _tick;
            }
            if (veryLongTick + 397 < _tick)
            {
                VeryLongTick(_tick);
                veryLongTick = _tick;
            }
            Tick(_tick);
            // Runs after Tick on the same call; because _tick grows afterwards, it fires only on
            // the first call for any startTick of 0 or above.
            if (_tick == 0 || _tick == _startTick)
                FirstTick();
            // Each branch resets the other streak counter and passes the current streak length,
            // then calls the matching first-hook when that length is 0.
            if (_active)
            {
                _inactiveTick = 0;
                ActiveTick(_activeTick, _tick);
                if (_activeTick == 0)
                    FirstActiveTick(_tick);
                _activeTick++;
            }
            else
            {
                _activeTick = 0;
                InactiveTick(_inactiveTick, _tick);
                if (_inactiveTick == 0)
                    FirstInactiveTick(_tick);
                _inactiveTick++;
            }
            _tick++;
        }
    }
}

/*
 * Counts ticks and raises OnGlobalTick after each increment of the counter each time Ticker is
 * called.
 */
using System;

namespace Zalnovel
{
    public class GlobalTick
    {
        private int _tick;

        public int Tick
        {
            get { return _tick; }
        }

        public GlobalTick()
        {

        }

        public event TheGlobalTick OnGlobalTick;

        public void Ticker()
        {
            _tick++;
            if (OnGlobalTick != null)
                OnGlobalTick(this, EventArgs.Empty);
        }
    }


}

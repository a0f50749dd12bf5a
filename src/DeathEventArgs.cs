/*
 * Event data that carries one disappear flag, fixed when it is constructed.
 */
using System;
namespace Zalnovel
{
    public class DeathEventArgs : EventArgs
    {
        public bool disappear;
        public DeathEventArgs(bool disappear) {
            this.disappear = disappear;
        }
    }
}

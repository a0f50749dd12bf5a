/*
 * Declares a handler signature taking a sender and plain EventArgs.
 */
using System;

namespace Zalnovel
{
    public delegate void PipboyEvent(object sender, EventArgs e);
}

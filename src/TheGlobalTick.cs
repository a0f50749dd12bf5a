/*
 * Declares a handler signature for a global tick with plain EventArgs.
 */
using System;

namespace Zalnovel
{
    public delegate void TheGlobalTick(object sender, EventArgs e);
}

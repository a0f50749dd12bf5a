/*
 * Declares a delegate type for callbacks that take no arguments and return nothing.
 */
using GTA;
using System.Windows.Forms;

namespace Zalnovel
{
    public delegate void AlertComponentsOfDeath();
}

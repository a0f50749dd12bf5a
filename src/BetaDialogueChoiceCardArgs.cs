/*
 * Declares an EventArgs subclass that adds no data of its own.
 */
using FalloutSanAndreas;
using GTA;
using GTA.Native;
using System;
using System.Media;
using System.Windows.Forms;

namespace Zalnovel
{
    public class BetaDialogueChoiceCardArgs : EventArgs
    {
        
    }

}

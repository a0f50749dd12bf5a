/*
 * Event data for a dialogue step: a skip flag (default false) and the previous and current Choice.
 */
using System;
namespace Zalnovel
{
    public class DialogueArgs : EventArgs
    {
        public bool SkipShowingNextWindow = false;
        public Choice LastChoice;
        public Choice CurrentChoice;
    }
}

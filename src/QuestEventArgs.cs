using System;

namespace Zalnovel
{
    /// <summary>
	/// Convenient class to pass states when an event handler will subscribe to raised events with states.
	/// </summary>
    public class QuestEventArgs : EventArgs
    {
        /// <summary>
        /// The quest state being reported to the handler.
        /// </summary>
        public QuestState State;
        public QuestEventArgs(QuestState state)
        {
            State = state;
        }
    }
}

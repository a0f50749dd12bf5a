/*
 * Declares the callback delegate types for choices, entity events, clicks, hovers and dialogue
 * choices; five of the seven take a sender plus an event-args object.
 */
using System;
using GTA;

namespace Zalnovel
{
    public delegate void Choice();
    public delegate void ChoiceWithContext (QuestCard questCard);
    public delegate void EntityEvent (object sender, EventArgs e);
    public delegate void BetaNewChoice (object sender, BetaDialogueChoiceCardArgs e);
    public delegate void Click (object sender, FosaClickArgs e);
    public delegate void Hover (object sender, FosaClickArgs e);
    public delegate void DialogueChoiceEvent (object sender, DialogueArgs e);
}

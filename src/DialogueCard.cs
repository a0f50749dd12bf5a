/*
 * Holds one screen of a conversation: a speaker line, up to four reply texts, the Choice paired
 * with each reply by slot index, and the voice reaction to play. The constructor and the Set
 * overloads fill every slot. Unused slots get empty text and a no-op Choice, so PerformChoice on
 * such a slot runs nothing instead of failing. Callers fill the card with Set, SetSpeakerString or
 * the Override methods, read Dialogue, Responses and StoredVoice to show it, then call
 * PerformChoice with the picked index. The parameterless Set needs InitializeMenu to have been
 * called first, or slot 0 gets a null Choice.
 */
using GTA;
using GTA.Native;
using System;
using System.Linq;

namespace Zalnovel
{
    public class DialogueCard
    {
        private string _dialogue;
        /// <summary>
        /// Index i of _responses and _choices describes the same reply. The constructor, the Set
        /// overloads, GenericCancel and the OverrideChoice methods write both arrays at each slot
        /// they touch.
        /// </summary>
        private string[] _responses = new string[4];
        private Choice[] _choices = new Choice[4];
        private FOPersonBase _person;
        private VoiceReaction _storedVoice;
        public string Dialogue => _dialogue;
        public string[] Responses
        {
            get { return _responses; }
            // The setter swaps in the caller's array without checking its length, while the
            // Override methods and Set overloads write indices 0 to 3, so a shorter array makes
            // them throw.
            set { _responses = value; }
        }
        private string[] genericReturnText = { "Fine. And now for something completely different.", "I've got something else to talk about." };
        public DialogueCard(FOPersonBase person)
        {
            _storedVoice = VoiceReaction.CHAT_STATE;
            _person = person;
            _dialogue = "";
            _responses[0] = "";
            _responses[1] = "";
            _responses[2] = "";
            _responses[3] = "";
            _choices[0] = new Choice(Empty);
            _choices[1] = new Choice(Empty);
            _choices[2] = new Choice(Empty);
            _choices[3] = new Choice(Empty);
        }
        public void SetSpeakerString(string dialogue)
        {
            _dialogue = dialogue;
        }
        private string GetRandom(params string[] array)
        {
            Random rand = new Random();
            return array[rand.Next(0, array.Length)];
        }
        /// <summary>
        /// Fallback Choice used by the parameterless Set; stays null until InitializeMenu runs.
        /// </summary>
        Choice menu;
        public void InitializeMenu(Choice choice)
        {
            menu = choice;
        }
        public void OverrideChoiceString(int pos, string text)
        {
            // An index outside 0 to 3 is redirected to slot 0 rather than rejected, so
            // OverrideChoiceString(7, text) overwrites the first reply's text.
            if (pos < 0 || pos > 3) pos = 0;
            _responses[pos] = text;
        }
        public void ProcessChoiceWithContext(QuestCard questCard)
        {
            switch (questCard.Questgiver)
            {
                default:
                    break;
            }
        }
        public void OverrideChoice(int pos, string text, Choice choice)
        {
            // Same clamp as OverrideChoiceString. Text and Choice are replaced together so the
            // slot stays consistent.
            if (pos < 0 || pos > 3) pos = 0;
            _responses[pos] = text;
            _choices[pos] = choice;
        }
        /// <summary>
        /// Same effect as OverrideChoice: text and Choice are replaced at the clamped slot.
        /// </summary>
        public void OverrideChoiceAndCancel(int pos, string text, Choice choice)
        {
            if (pos < 0 || pos > 3) pos = 0;
            _responses[pos] = text;
            _choices[pos] = choice;
        }
        private void ResetPed(GTA.Ped ped)
        {
            // Turns off the keep-task flag on the ped before a reply's action runs.
            Function.Call(Hash.SET_PED_KEEP_TASK, ped, false);
        }
        public void WipeResponses()
        {
            // Blanks only the reply texts. Each slot keeps its Choice, so an old action still runs
            // if PerformChoice is called for that slot.
            for (int i = 0; i < _responses.Length; i++)
            {
                _responses[i] = "";
            }
        }

        /// <summary>
        /// which is used as an array index unchecked, so a value outside 0 to 3 throws
        /// IndexOutOfRangeException. The slot's Choice is returned after it runs, or null when the
        /// slot holds none.
        /// </summary>
        public Choice PerformChoice(FOPersonBase person, int which)
        {
            ResetPed(person.Ped);
            if (_choices[which] != null)
            {
                _choices[which].Invoke();
                return _choices[which];
            }
            else return null;

        }

        /// <summary>
        /// Only the speaker line and slot 0 change; slots 1 to 3 keep whatever they held.
        /// </summary>
        public void Set()
        {
            //no dialogue to choose from
            _dialogue = "...okay?";
            _responses[0] = "Something else.";
            _choices[0] = menu;
        }
         /// <summary>
        /// Sets the conversation and its replies.
        /// </summary>
        public void Set(string dialogue, VoiceReaction voice, string optionOne, Choice outcomeOne, string optionTwo, Choice outcomeTwo, string optionThree, Choice outcomeThree, string optionFour, Choice outcomeFour)
        {
            _dialogue = dialogue;
            _storedVoice = voice;
            _responses[0] = optionOne;
            _responses[1] = optionTwo;
            _responses[2] = optionThree;
            _responses[3] = optionFour;
            _choices[0] = outcomeOne;
            _choices[1] = outcomeTwo;
            _choices[2] = outcomeThree;
            _choices[3] = outcomeFour;
        }
        /// <summary>
        /// This and the shorter overloads below reset every slot past their last reply to empty
        /// text and the no-op Choice, so a reply left from an earlier Set cannot linger.
        /// </summary>
        public void Set(string dialogue, VoiceReaction voice, string optionOne, Choice outcomeOne, string optionTwo, Choice outcomeTwo, string optionThree, Choice outcomeThree)
        {
            _dialogue = dialogue;
            _storedVoice = voice;
            _responses[0] = optionOne;
            _responses[1] = optionTwo;
            _responses[2] = optionThree;
            _responses[3] = "";
            _choices[0] = outcomeOne;
            _choices[1] = outcomeTwo;
            _choices[2] = outcomeThree;
            _choices[3] = new Choice(Empty);
        }
        public void Set(string dialogue, VoiceReaction voice, string optionOne, Choice outcomeOne, string optionTwo, Choice outcomeTwo)
        {
            _dialogue = dialogue;
            _storedVoice = voice;
            _responses[0] = optionOne;
            _responses[1] = optionTwo;
            _responses[2] = "";
            _responses[3] = "";
            _choices[0] = outcomeOne;
            _choices[1] = outcomeTwo;
            _choices[2] = new Choice(Empty);
            _choices[3] = new Choice(Empty);
        }
        public void Set(string dialogue, VoiceReaction voice, string optionOne, Choice outcomeOne)
        {
            _dialogue = dialogue;
            _storedVoice = voice;
            _responses[0] = optionOne;
            _responses[1] = "";
            _responses[2] = "";
            _responses[3] = "";
            _choices[0] = outcomeOne;
            _choices[1] = new Choice(Empty);
            _choices[2] = new Choice(Empty);
            _choices[3] = new Choice(Empty);
        }


        /// <summary>
        /// No-op target for the placeholder Choice in unused slots.
        /// </summary>
        private void Empty(){ }
        public VoiceReaction StoredVoice { get { return _storedVoice; } }

        /// <summary>
        /// Same effect as the one-reply Set overload.
        /// </summary>
        public void GenericCancel(string dialogue, VoiceReaction voice, string optionOne, Choice one)
        {
            _dialogue = dialogue;
            _storedVoice = voice;
            _responses[0] = optionOne;
            _responses[1] = "";
            _responses[2] = "";
            _responses[3] = "";
            _choices[0] = one;
            _choices[1] = new Choice(Empty);
            _choices[2] = new Choice(Empty);
            _choices[3] = new Choice(Empty);

        }
    }

}

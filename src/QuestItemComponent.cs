/*
 * Marks a person as the target of a hit quest, with a flashing red blip. A kill while the quest is
 * accepted completes it. If the quest fails and the target has become an enemy, the target's first
 * dialogue choice becomes a confession naming the questgiver. Acknowledging it pays a share of the
 * reward, makes the target a Stranger and offers to take them on as a Bodyguard.
 */
using System.Collections.Generic;

using GTA;


namespace Zalnovel {
    public class QuestItemComponent : ComponentBase {

        public QuestBase Quest { get { return _quest; } }
        private QuestBase _quest;
        private string questgiverName;
        private Gender questgiverGender;
        private bool stillPartOfQuest = true;

        public QuestItemComponent(EntityBase ent, QuestBase quest) : base(ent) {
            _quest = quest;
            // The questgiver's gender and first name are copied now, so the hit message can use
            // them later.
            questgiverGender = _quest.Questgiver.Ped.Gender;
            questgiverName = _quest.Questgiver.Flavor.FirstName;
            _person.Blip.Create(BlipColor.Red);
            _person.Blip.IsFlashing = true;
        }

        protected override void OnRaycast() {
            base.OnRaycast();
        }

        /// <summary>
        /// Any gender other than Male gives "woman" and "her". For example, Male and the name Sam
        /// give "a man named Sam ... taken care of him."
        /// </summary>
        string GetHitMessage(string name, Gender gender) {
            string noun; //man or woman
            string pronoun;  //him or her
            if(gender == Gender.Male) {
                noun = "man";
                pronoun = "him";
            }
            else {
                noun = "woman";
                pronoun = "her";
            }
            return ("For your information, a " + noun + " named " + name + " put a hit on you.  Relax, though.  I've taken care of " + pronoun + ".");
        }

        void Acknowledged() {
            stillPartOfQuest = false;
            // Pays half minus a third of the reward, using integer division. A reward of 600 gives
            // 300 − 200 = 100; a reward of 100 gives 50 − 33 = 17.
            Game.Player.Money += (_quest.MoneyReward / 2) - (_quest.MoneyReward / 3);
            Core.Audio.Play(AudioType.BigVictory);
            _person.Relations.SetNewRelationship(Relationship.Stranger);
            // "Sure." leads to ThanksForSavingMe, which makes the person a Bodyguard; the other
            // answer only cancels the conversation.
            _person.Convo.Card.Set("I owe my life to you. Thank you.  Can I join you?", VoiceReaction.GENERIC_THANKS, "Sure.", ThanksForSavingMe,
                                   "All in a day's work. Goodbye.", _person.Convo.Cancel);
        }

        void ThanksForSavingMe() {
            _person.Convo.Cancel();
            _person.Relations.SetNewRelationship(Relationship.Bodyguard);
        }

        protected override void OnUpdate() {
            if(stillPartOfQuest) {
                if(_quest != null)
                {
                    // This check runs on every update until Acknowledged clears stillPartOfQuest,
                    // so the first choice keeps being overridden until the player picks it.
                    if(_quest.State == QuestState.Failed && _person.Relations.RelationshipWithPlayer == Relationship.Enemy)
                    {
                        _person.Blip.Remove();
                        _person.Convo.Card.OverrideChoice(
                            0,
                            GetHitMessage(questgiverName, questgiverGender),
                            Acknowledged
                        );
                    }      
                }
            }

            base.OnUpdate();
        }

        public void RemoveQuestTargetFromEntity() {
            stillPartOfQuest = false;
        }

        /// <summary>
        /// A kill while still tied to an accepted quest completes it; after Acknowledged or
        /// RemoveQuestTargetFromEntity, or once the quest has failed, a death changes nothing.
        /// </summary>
        protected override void OnDeath() {
            if(stillPartOfQuest && _quest.State == QuestState.Accepted) {
                _quest.SetState(QuestState.Success, ("~g~SUCCESS: ~b~" + _quest.Questgiver.Flavor.Name + "~s~ is eagerly awaiting your return!"));
            }
            _active = false;
        }

    }

}

/*
 * Lets a person hand out an assassination quest and tracks how it ends. Start creates the quest
 * and marks it accepted. From then on OnUpdate turns it to Success when the target's ped dies, and
 * OnDeath turns it to Failed if the questgiver dies first. Both checks require the Accepted state,
 * so once the quest has succeeded or failed neither one changes it again.
 */
using GTA;
using GTA.Native;

namespace Zalnovel
{
    public class QuestgiverComponent : ComponentBase
    {
        protected QuestBase _quest;
        protected bool _hasGivenQuest;
        private QuestState _questState;
        public QuestgiverComponent(FOPersonBase person) : base(person)
        {
        }
        public QuestBase Quest => _quest;

        /// <summary>
        /// Creates an assassination quest, near or far; the quest replaces the 5000 given here with
        /// a reward from the target's distance. The questgiver is made persistent so the game does
        /// not remove them before it resolves.
        /// </summary>
        public void Start(bool beginImmediate, bool far)
        {
            _quest = new AssassinationQuest(_person as FOPerson, "To the target!", "Gogo lol", 5000, far);
            _hasGivenQuest = true;
            _person.Ped.IsPersistent = true;
            Core.Audio.Play(AudioType.SmallVictory);
            // Setting Accepted here is what arms the success and failure checks in OnUpdate and
            // OnDeath.
            _quest.SetState(QuestState.Accepted, "");
            UI.Notify("SIDEQUEST: " + _person.Flavor.Name + " will be waiting here.");
            _person.Blip.Create(BlipColor.Blue);
        }
        protected override void OnDeath()
        {
            // Only an accepted quest fails, and only if the questgiver's ped is dead when this
            // runs.
            if(_quest != null)
            if (_quest.State == QuestState.Accepted && _person.Ped.IsDead)
            {
                _quest.SetState(QuestState.Failed, "Questgiver ~b~" + _person.Flavor.Name + "~s~ has died!");
            }
            base.OnDeath();
        }
        protected override void OnUpdate()
        {
            // HasGivenQuest is set only in Start, after _quest is assigned, so it also guards
            // _quest against null.
            if (HasGivenQuest && _quest.Target != null)
            {

                if (_quest.State == QuestState.Accepted && _quest.Target != null && (_quest.Target as FOPerson).Ped.IsDead && _quest.State != QuestState.Failed)
                {
                    _quest.SetState(QuestState.Success, "~b~SUCCESS~s~: ~b~" + _quest.Questgiver.Flavor.Name + "~s~ will be waiting with your reward!");
                }
            }
            base.OnUpdate();
        }
        private void Fail()
        {
        }
        public bool HasGivenQuest => _hasGivenQuest;
        /// <summary>
        /// Without a quest this returns _questState, which nothing here assigns, so it stays the
        /// enum's default value.
        /// </summary>
        public QuestState QuestState { get { return _quest != null ? _quest.State : _questState; } }
        public void InformSuccess()
        {
            // Replaces only the speaker line of the person's conversation card; the replies are
            // left as they were.
            _person.Convo.Card.SetSpeakerString("Thank you!!!!!!!!!!!!!!");
        }
    }
}

/*
 * Tracks one quest's state and money reward around a questgiver ped. The constructor makes the
 * questgiver essential and starts the quest in Accepted. SetState shows a subtitle, stores the
 * state, runs that state's side effects and then raises OnQuestStateChange. On Success,
 * ApplyQuestReward puts a thank-you card on the questgiver's conversation, and picking its choice
 * calls QuestReward, which moves the quest to TurnedIn, where the player is paid.
 */
namespace Zalnovel
{
    // A base class for FO:SA Quests
    public abstract class QuestBase : GTA.Script
    {

        protected string title;
        protected string description;

        protected int _moneyReward;
        protected QuestState _state;

        protected readonly FOPerson questgiver; // The FOPerson who gives you the quest

        protected EntityBase target; // The entity target if there is one

        /// <summary>
        /// Set by ApplyQuestReward, but the TurnedIn payout in SetState reads _moneyReward.
        /// </summary>
        private int _questReward; // store the final money reward

        // Public wrappers protect variables from change in any branch of the hierarchy
        #region Properties
        public int MoneyReward
        {
            get
            {
                return _moneyReward;
            }
        }

        public QuestState State
        {
            get
            {
                return _state;
            }
        }
        #endregion

        #region Statics
        public event QuestStateChange OnQuestStateChange;
        #endregion

        #region Accessors
        public FOPerson Questgiver
        {
            get
            {
                return questgiver;
            }
        }

        public EntityBase Target
        {
            get
            {
                return target;
            }
        }
        #endregion

        public QuestBase(FOPerson questgiver, string title, string description, int moneyReward)
        {
            this.questgiver = questgiver;
            // Through EntityBase.SetEssential this also makes the ped persistent.
            questgiver.SetEssential(true);
            this.title = title;
            this.description = description;
            this._moneyReward = moneyReward;

            this._state = QuestState.Accepted;
        }

        /// <summary>
        /// Stores the state only, with no subtitle, side effects or event. SetState calls this
        /// overload, so adding a SetState call here would recurse.
        /// </summary>
        public void SetQuestState(QuestState state)
        {
            this._state = state;
        }

        /// <summary>
        /// SetState stores the state again and then applies that state's side effects and event.
        /// </summary>
        public void SetQuestState(QuestState state, string reason)
        {
            _state = state;
            SetState(state, reason);
        }
        public void SetMoneyReward(int reward)
        {
            this._moneyReward = reward;
        }

        public void SetState(QuestState state, string message)
        {
            // An empty message shows no subtitle.
            if (message != "")
                GTA.UI.ShowSubtitle(message, 5000);

            SetQuestState(state);

            // A reward of 500 reaches Success and stays 500 until TurnedIn, which adds 500 to the
            // player's money and then sets the reward to 0. A second TurnedIn therefore pays
            // nothing.
            switch (state)
            {
                case QuestState.Success:
                    ApplyQuestReward(_moneyReward);
                    if (questgiver.Blip.Active)
                        questgiver.Blip.IsFlashing = true;
                    break;
                case QuestState.TurnedIn:
                    if (questgiver.Blip.Active)
                        questgiver.Blip.Remove();
                    questgiver.Relations.SetNewRelationship(Relationship.Stranger);
                    questgiver.Convo.Cancel();
                    Core.Audio.Play(AudioType.BigVictory);
                    GTA.Game.Player.Money += _moneyReward;
                    SetMoneyReward(0);
                    break;
                case QuestState.Failed:
                    Core.Audio.Play(AudioType.BigDefeat);
                    // The questgiver turns hostile only while it is alive.
                    if (questgiver.Ped.IsAlive)
                        questgiver.Relations.SetNewRelationship(Relationship.Enemy);
                    GTA.Game.Player.Money += 0;
                    GTA.UI.ShowSubtitle("~r~FAILED:~s~ " + message, 5000);
                    break;
                default:
                    break;
            }

            // Handle StateChange event
            if (OnQuestStateChange != null)
                OnQuestStateChange(this, new QuestEventArgs(state));
        }

        public void ApplyQuestReward(int reward)
        {
            _questReward = reward;

            // Money is not paid here: the player must first pick the card's choice, which leads to
            // TurnedIn.
            PreQuestReward();
        }

        private void PreQuestReward()
        {
            questgiver.Convo.Card.Set("Thank you.  I'll be here with more work if you're interested.",
                VoiceReaction.GENERIC_THANKS, "Good doing business, partner.", new Choice(QuestReward));
        }

        private void QuestReward() // responsible for reward logic and notifications
        {
            // The TurnedIn branch of SetState pays the reward and clears the questgiver's
            // relationship and blip.
            SetState(QuestState.TurnedIn, "~b~" + questgiver.Flavor.Name + "~s~ will be happy to give you more work!");
            questgiver.Convo.Cancel();
        }
    }
}

/*
 * Runs a kill-target quest. The constructor spawns a random pedestrian, prices the job by its
 * distance from the quest giver, marks the target and calls Start. Start makes the target hostile,
 * attaches the quest component and rewrites the target's four dialogue choices. One of those
 * choices lets the player betray the quest giver through Rage, which fails the quest.
 */
using System;
using GTA;
using GTA.Math;

namespace Zalnovel
{
    public class AssassinationQuest : QuestBase
    {
        Ped _targetPed;

        FOPerson _target;

        public AssassinationQuest(FOPerson questgiver, string title, string description, int moneyReward, bool far) : base(questgiver, title, description, moneyReward)
        {
            if(far)
            {
                // When far, the target spawns at a random road position anywhere in the world
                // rather than near the quest giver.
                _targetPed = GTA.World.CreateRandomPed(Shortcuts.GetRandomRoadPositionInWorld());
            }
            else
            {
                // The offset (0, -50, 0) is in the quest giver's local frame, so it points 50
                // units behind them; the spawn snaps to the next sidewalk point from there.
                _targetPed = GTA.World.CreateRandomPed(GTA.World.GetNextPositionOnSidewalk(questgiver.Ped.GetOffsetInWorldCoords(new Vector3(0, -50, 0))));
            }

            int questReward;

            // The reward scales with spawn distance: ten per unit when far, a hundred per unit
            // when near. A distance of 37.6 rounds to 38, giving 380 far or 3800 near.
            if (far)
            {              
                questReward = (int)Math.Round(questgiver.Ped.Position.DistanceTo(_targetPed.Position)) * 10;
            }
            else
            {
                questReward = (int)Math.Round(questgiver.Ped.Position.DistanceTo(_targetPed.Position)) * 100;
            }

            _target = new FOPerson(_targetPed);

            if(_target.Marker != null)
            {
                _target.Marker.AlwaysShow = true;
                _target.Marker.SetActive(true);
            }

            _target.SetEssential(true);
            // This replaces the moneyReward passed to the base constructor, so the distance-based
            // figure is the one shown and paid.
            _moneyReward = questReward;
            Start();
        }

        public void Start()
        {
            _target.Relations.SetNewRelationship(Relationship.Enemy);
            _target.QuestItem = new QuestItemComponent(_target, this);

            // Choice 0 reveals who sent the player and runs Rage. Choices 1 to 3 provoke the
            // target or end the conversation, and the last has empty text.
            _target.Convo.Card.OverrideChoice(0, questgiver.Flavor.Name + " wants you dead.", Rage);
            _target.Convo.Card.OverrideChoice(1, "Well, " + _target.Flavor.Name + ".  It is time for you to die.", _target.Convo.PissOff);
            _target.Convo.Card.OverrideChoice(2, "Gotta go.", _target.Convo.Cancel);
            _target.Convo.Card.OverrideChoice(3, "", _target.Convo.Cancel);
            UI.ShowSubtitle("Take out ~r~" + _target.Flavor.Name + "~s~.  And I don't mean to dinner. ~g~$: " + _moneyReward.ToString(), 10000);
        }

        public void ConvertTargetToBodyguard()
        {
            _target.QuestItem.RemoveQuestTargetFromEntity();
        }

        /// <summary>
        /// On betrayal the target stops being the player's enemy and the quest giver becomes one.
        /// The target then attacks the quest giver and the quest is set to Failed.
        /// </summary>
        void Rage()
        {
            _target.Relations.SetNewRelationship(Relationship.Stranger);
            questgiver.Relations.SetNewRelationship(Relationship.Enemy);
            _target.PedPlus.AttackEntity(questgiver.Ped);
            _target.Convo.ResetCard();
            questgiver.Ped.Task.ClearAll();
            questgiver.Blip.SetColor(BlipColor.Red);
            SetState(QuestState.Failed, "You ratted out ~b~" + questgiver.Flavor.Name + "~s~!");
        }
    }
}

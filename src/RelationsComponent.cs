/*
 * Holds a person's relationship with the player and applies it to the game. Each relationship sets
 * the ped's relationship group, GUI colour and blip, and some also set persistence, event blocking
 * or weapons. SetNewRelationship is the single way in: it stores the value and then runs the
 * matching setup. IsFriendly reads the stored value back.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using GTA;
using GTA.Native;

namespace Zalnovel {
    public class RelationsComponent : ComponentBase {

        FOPersonBase person;
        private Relationship _relationshipWithPlayer;
        public int ActualRelation {
            get {
                return person.Ped.RelationshipGroup;
            }
        }

        /// <summary>
        /// Every person starts as a Stranger, which makes the ped non-persistent and removes any
        /// shown blip.
        /// </summary>
        public RelationsComponent(FOPersonBase person) : base(person) {
            this.person = person;
            SetNewRelationship(Relationship.Stranger);
        }

        /// <summary>
        /// Only Enemy and Stranger count as unfriendly; Bodyguard, Questgiver and FormerBodyguard
        /// are friendly.
        /// </summary>
        public bool IsFriendly {
            get {
                if(RelationshipWithPlayer == Relationship.Enemy || RelationshipWithPlayer == Relationship.Stranger) {
                    return false;
                }
                else {
                    return true;
                }
            }
        }
        public Relationship RelationshipWithPlayer {
            get {
                return _relationshipWithPlayer;
            }
        }

        /// <summary>
        /// The stored relationship is set before the switch, so a value with no case, such as a
        /// number outside the enum, is kept but applies nothing and returns false.
        /// </summary>
        public bool SetNewRelationship(Relationship rel) {

            _relationshipWithPlayer = rel;

            switch (rel) {
                case Relationship.Stranger:
                    Stranger();
                    return true;
                case Relationship.Bodyguard:
                    Bodyguard();
                    return true;
                case Relationship.Questgiver:
                    Questgiver();
                    return true;
                case Relationship.Enemy:
                    Enemy();
                    return true;
                case Relationship.FormerBodyguard:
                    FormerBodyguard();
                    return true;
                default:
                    return false;
            }
        }

        void Enemy() {
            // The group is looked up by name each time it is applied, and the result is assigned
            // to the ped.
            person.Ped.RelationshipGroup = World.AddRelationshipGroup("gtafoEnemies");
            person.Flavor.GUIColor = RGB.Red;
        }

        void Stranger() {
            person.Ped.RelationshipGroup = World.AddRelationshipGroup("gtafoAmbients");
            person.Flavor.GUIColor = RGB.Default;
            person.Ped.BlockPermanentEvents = false;
            person.Ped.IsPersistent = false;
            // Remove is called only when a blip is shown.
            if (person.Blip.Visible) {
                person.Blip.Remove();
            }
        }

        void Bodyguard() {

            // Taking on an accepted quest's target as a bodyguard fails that quest first.
            if(person.QuestItem != null) {
                if (person.QuestItem.Quest.State == QuestState.Accepted) {
                    person.QuestItem.Quest.SetQuestState(QuestState.Failed, "~r~QUEST FAILED~s~: You allied up with the target!??!");
                }
            }
            person.Ped.RelationshipGroup = World.AddRelationshipGroup("gtafoHomies");
            person.Ped.Task.ClearAllImmediately();
            person.Ped.BlockPermanentEvents = false;
            _person.Ped.IsPersistent = true;
            person.Flavor.GUIColor = RGB.Green;
            Core.Audio.Play(AudioType.BigVictory);
            person.Blip.Create(BlipColor.Green);
            UI.Notify(person.Flavor.Name + " is now a Bodyguard!");
            person.Ped.Task.ClearAllImmediately();
            // Human peds are armed with two weapons; others are disarmed.
            if(person.Ped.IsHuman) {
                person.Ped.Weapons.Give(WeaponHash.MicroSMG, 9999, true, true);
                person.Ped.Weapons.Give(WeaponHash.BullpupRifle, 9999, true, true);
            }
            else {
                person.Ped.Weapons.RemoveAll();
            }
        }

        void FormerBodyguard() {
            if(person.Blip.Active) {
                person.Blip.Remove();
            }
            _person.Ped.IsPersistent = true;
            person.Ped.RelationshipGroup = World.AddRelationshipGroup("gtafoHomies");
            person.Ped.BlockPermanentEvents = true;
            person.Flavor.GUIColor = RGB.Default;
        }


        void Questgiver() {
            person.Flavor.GUIColor = RGB.Blue;
            person.Blip.Create(BlipColor.Blue);
            person.SetEssential(true);
            // Questgivers join the Homies group from Relation directly, and are made essential
            // along with their blue blip.
            person.Ped.RelationshipGroup = Relation.Homies;
            person.Ped.Task.ClearAll();
        }


        protected override void OnUpdate() {
            base.OnUpdate();
        }
    }
}

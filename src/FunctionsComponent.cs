/*
 * Conversation and behaviour actions for one person: preparing them to talk, saying greetings and
 * goodbyes, turning them and starting a fight. Speech goes through Audio.Speak with a flag for
 * whether the person is in conversation. The goodbye line is chosen by the current relationship
 * with the player.
 */
using System.Threading.Tasks;

using GTA;
using GTA.Math;
using GTA.Native;

using Weapon = GTA.Weapon;
using Control = GTA.Control;

using System.Windows.Forms;


namespace Zalnovel {
    public class FunctionsComponent : ComponentBase {

        private VoiceReaction _byeReaction = VoiceReaction.GENERIC_BYE;

        public FunctionsComponent(FOPersonBase person) : base(person) {
        }

        protected override void OnRaycast() {
            base.OnRaycast();
        }

        public void Start() {
        }

        public void PreparePedForConvo(VoiceReaction voice) {
            _person.Ped.BlockPermanentEvents = true;
            // The look target is 7 units ahead of the ped and 1.3 up, in the ped's own
            // coordinates.
            _person.Ped.Task.LookAt(_person.Ped.GetOffsetInWorldCoords(new Vector3(0, 7, 1.3f)));

            if(_person.Flavor.IsJohnCena && !_person.Convo.HasMetPlayer) {
                Core.Audio.PlayCustomSound(CustomSound.CenaMed);
            }
            else {
                Greet(voice);
            }
            // A 999999 ms stand-still keeps the ped in place for the conversation; PedEndConvo's
            // ClearAllImmediately ends it.
            _person.Ped.Task.StandStill(999999);
        }

        public void PedEndConvo() {

            _byeReaction = Audio.GoodbyeByRelationship(_person.Relations.RelationshipWithPlayer);
            Speak(_byeReaction);
            _person.Ped.Task.ClearAllImmediately();
        }

        public void Speak(VoiceReaction sayWhat) {
            if(_person.Convo.InConversation) {
                Audio.Speak(_person.Ped, sayWhat, true);
            }
            else {
                Audio.Speak(_person.Ped, sayWhat, false);
            }
        }
        
        public void Greet(VoiceReaction voice) {
            if (_person.Convo.InConversation) {
                Audio.Speak(_person.Ped, voice, true);
            }
            else {
                Audio.Speak(_person.Ped, voice, false);
            }
        }

        public void TurnToPlayer() {
            _person.Ped.Task.ClearAllImmediately();
            // Faces the ped against the player's heading. For example, a player heading of 200
            // gives the ped 20, so the two face each other when the player is looking at the ped.
            _person.Ped.Heading = (Game.Player.Character.Heading - 180);
            _person.Ped.Task.ClearAllImmediately();
        }

        public void AttackEntity(Ped ped) {
            // The conversation is aborted before the fight task is given.
            _person.Convo.AbortConvo(false);
            _person.Ped.Task.FightAgainst(ped);
        }

        protected override void OnUpdate() {
            base.OnUpdate();
        }
    }
}

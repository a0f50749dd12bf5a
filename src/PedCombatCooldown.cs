/*
 * Sends a ped that has lost sight of the player to the spot where it last saw them. Each update
 * while the ped lives either records the player's position on detection or counts updates without
 * one. After more than six unseen updates the ped walks to that spot and curses.
 */
using GTA;
using GTA.Math;

namespace Zalnovel
{
    public class PedCombatCooldown : QuickUpdater
    {
        GTA.Ped _ped;

        Vector3 _lastKnownPlayerLoc;

        int unseenUpdates = 0;

        bool detected; 
        bool seeking;

        public PedCombatCooldown(GTA.Ped ped)
        {
            _ped = ped;
        }

        protected override void Update(int tick)
        {
            if (_ped.IsAlive)
            {
                if (Stealth.DetectedPlayer(_ped))
                {

                    unseenUpdates = 0;
                    detected = true;
                    seeking = true;
                    _lastKnownPlayerLoc = Game.Player.Character.Position;
                }
                else
                {
                    if(seeking)
                    {
                        // Counting only while seeking means a ped that has never seen the player
                        // never starts a search.
                        unseenUpdates++;
                    }

                    detected = false;
                }

                // Seven consecutive unseen updates after a detection trigger this. Clearing
                // seeking stops it from repeating until the next detection.
                if (unseenUpdates > 6 && !detected)
                {
                    seeking = false;
                    unseenUpdates = 0;
                    _ped.Task.ClearAll();
                    _ped.Task.GoTo(_lastKnownPlayerLoc);
                    Audio.Speak(_ped, (VoiceReaction.GENERIC_CURSE_HIGH));
                }
            }
        }
    }
}

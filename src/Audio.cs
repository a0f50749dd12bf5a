/*
 * Maps game event enums to native sound and speech names and plays them, either through game
 * natives or, for custom sounds, through a SoundPlayer fed with embedded WAV resources.
 * PlayCustomSound is the entry point for custom sounds. It checks the two sound settings and falls
 * back to frontend GUI sounds when custom sound is off; otherwise it disposes the previous player
 * before TryAltPlayer builds a new one. The altPlayer field is the only state kept between calls,
 * and its stream is released only in DisposePlayer. The speech and greeting helpers are static and
 * take the Ped to speak from.
 */
using System.Media;
using GTA.Native;
using FalloutSanAndreas.Properties;
using System.IO;
using GTA;

namespace Zalnovel
{
    /// <summary>
    /// Controller for audio related events.  Plays music and audio clips.  Allows for CustomSound wave play, that overrides the
    /// native volume controls to play louder sounds.  Remember to break down the unmanaged stream to free up memory.
    /// </summary>
    public class Audio : QuickUpdater
    {
        public bool PlayingMusic = false;

        /// <summary>
        /// Holds the most recent custom sound player; PlayCustomSound disposes it and its stream
        /// before replacing it.
        /// </summary>
        private SoundPlayer altPlayer;


        /// <summary>
        /// Any AudioType other than BigVictory and BigDefeat gets the same name as SmallVictory.
        /// </summary>
        public static string AudioToString(AudioType audType)
        {
            switch (audType)
            {
                case AudioType.BigVictory:
                    return "FRANKLIN_BIG_01";
                case AudioType.BigDefeat:
                    return "GENERIC_FAILED";
                case AudioType.SmallVictory:
                    return "FRANKLIN_SMALL_01";
                default:
                    return "FRANKLIN_SMALL_01";
            }
        }

        public static void PlayGUISound(GUISound guiSound)
        {
            // The enum member name is sent verbatim as the sound name, so renaming a GUISound
            // member changes which sound the game looks up.
            Function.Call(Hash.PLAY_SOUND_FRONTEND, new InputArgument[]
            {
                -1,
                guiSound.ToString(),

                0,
                1
            });
        }

        public void Play(AudioType context)
        {
            Function.Call(Hash.PLAY_MISSION_COMPLETE_AUDIO, new InputArgument[]
            {
                AudioToString(context)
            });
        }

        private byte[] GetStream(CustomSound choice)
        {
            switch (choice)
            {
                case CustomSound.Arrow: return Resources._1;
                case CustomSound.Shout: return Resources.fus;
                case CustomSound.VATSin: return Resources.vts;
                case CustomSound.VATSback: return Resources.remove;
                case CustomSound.VATSswitch: return Resources._switch;
                case CustomSound.VATSselect: return Resources.choose;
                case CustomSound.VATSfull: return Resources.full;
                case CustomSound.VATSdiff: return Resources.diff;
                case CustomSound.CenaMed: return Resources.cenaquiet;
                default: return Resources.choose;
            }
        }

        /// <summary>
        /// Unmapped choices fall back to the confirm resource. The returned stream is handed to
        /// SoundPlayer and disposed along with it in DisposePlayer.
        /// </summary>
        private Stream GetWavStream(CustomSound choice)
        {
            switch (choice)
            {
                case CustomSound.Arrow: return Resources._11;
                case CustomSound.Shout: return Resources.fus1;
                case CustomSound.VATSin: return Resources.vts1;
                case CustomSound.VATSback: return Resources.remove1;
                case CustomSound.VATSswitch: return Resources._switch1;
                case CustomSound.VATSselect: return Resources.choose1;
                case CustomSound.VATSfull: return Resources.full1;
                case CustomSound.VATSdiff: return Resources.diff1;
                case CustomSound.CenaMed: return Resources.cenaMed1;
                default: return Resources.confirm;
            }
        }

        /// <summary>
        /// Used when custom sound is turned off. Arrow, VATSfull, VATSdiff and CenaMed have no case
        /// of their own, so they play the default HACKING_CLICK.
        /// </summary>
        private void PlayAlternateSound(CustomSound choice)
        {
            switch (choice)
            {
                case CustomSound.VATSin:
                    PlayGUISound(GUISound.HACKING_FAILURE);
                    break;
                case CustomSound.VATSselect:
                    PlayGUISound(GUISound.HACKING_CLICK_GOOD);
                    break;
                case CustomSound.Shout:
                    PlayGUISound(GUISound.HACKING_SUCCESS);
                    break;
                case CustomSound.VATSswitch:
                    PlayGUISound(GUISound.HACKING_MOVE_CURSOR);
                    break;
                case CustomSound.VATSback:
                    PlayGUISound(GUISound.HACKING_CLICK_BAD);
                    break;
                default:
                    PlayGUISound(GUISound.HACKING_CLICK);
                    break;
            }
        }

        public void PlayCustomSound(CustomSound choice)
        {
            // With sound off entirely, neither the custom player nor the GUI fallback runs.
            if (!SettingsManager.UseSound) return;
            if (!SettingsManager.UseCustomSound)
            {
                PlayAlternateSound(choice);
                return;
            }
            // Disposing first releases the previous stream before altPlayer is overwritten;
            // reversing these two calls would leave the old player and stream undisposed.
            DisposePlayer();
            TryAltPlayer(choice);
        }

        private void DisposePlayer()
        {
            if (altPlayer != null)
            {
                altPlayer.Stream.Dispose();
                altPlayer.Dispose();
            }
        }

        /// <summary>
        /// convo picks the frontend speech parameters instead of the positional ones. The
        /// reaction's enum name is passed verbatim as the speech name.
        /// </summary>
        public static void Speak(Ped ped, VoiceReaction reaction, bool convo = false)
        {
            if (convo)
            {
                Function.Call(Hash.PLAY_PED_AMBIENT_SPEECH_NATIVE, new InputArgument[]
                {
                ped,
                reaction.ToString(),
                "Speech_Params_Force_Frontend"
                });
                return;
            }
            Function.Call(Hash.PLAY_PED_AMBIENT_SPEECH_NATIVE, new InputArgument[]
                {
                ped,
                reaction.ToString(),
                "Speech_Params_Force"
                });
        }

        /// <summary>
        /// Relationships without a case of their own greet with DYING_MOAN.
        /// </summary>
        public static VoiceReaction GetGreetByRelationship(Relationship relation)
        {
            switch (relation)
            {
                case Relationship.Bodyguard: return VoiceReaction.GENERIC_HI;
                case Relationship.Enemy: return VoiceReaction.GENERIC_INSULT_HIGH;
                case Relationship.Questgiver: return VoiceReaction.GENERIC_HOWS_IT_GOING;
                case Relationship.Stranger: return VoiceReaction.CHAT_STATE;
                default: return VoiceReaction.DYING_MOAN;
            }
        }

        /// <summary>
        /// Bodyguard, Questgiver and Stranger all say GENERIC_BYE; any unlisted relationship gets
        /// DYING_MOAN.
        /// </summary>
        public static VoiceReaction GoodbyeByRelationship(Relationship relation)
        {
            switch (relation)
            {
                case Relationship.Bodyguard: return VoiceReaction.GENERIC_BYE;
                case Relationship.Enemy: return VoiceReaction.GENERIC_INSULT_HIGH;
                case Relationship.Questgiver: return VoiceReaction.GENERIC_BYE;
                case Relationship.Stranger: return VoiceReaction.GENERIC_BYE;
                default: return VoiceReaction.DYING_MOAN;
            }
        }

        /// <summary>
        /// The resource stream goes straight to SoundPlayer, is read in full before playing, and is
        /// disposed of together with it in DisposePlayer.
        /// </summary>
        private void TryAltPlayer(CustomSound choice)
        {
            altPlayer = new SoundPlayer(GetWavStream(choice));
            altPlayer.Load();
            // SoundPlayer.Play returns at once and plays on another thread, so PlayCustomSound
            // does not wait for the clip to finish.
            altPlayer.Play();
        }
    }
}

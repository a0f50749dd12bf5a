/*
 * Builds greeting lines from a person's name and holds fixed lists of speaker lines for
 * conversations. The two methods that return a single string seed Random with the global tick, so
 * calls made within the same tick pick the same line. The array-returning methods give every
 * variant and leave the pick to the caller.
 */
using System;

namespace Zalnovel
{
    public static class DialogueDatabase
    {
        public static string GenerateCustomizedIntro(FOPersonBase person)
        {
            string name = person.Flavor.FirstName;
            // Falls back to the last name when the first name is empty; a null first name does not
            // match this check.
            if (name == "") name = person.Flavor.LastName;

            Random rand = new Random(Core.GlobalTick.Tick);
            // Next(0, 6) yields 0 to 5, so five values in six give the first greeting and only 0
            // gives the second.
            int opener = rand.Next(0, 6);
            if (opener != 0) { return "Its nice to meet you.  I'm " + name + ".  How's it going?"; }
            else return "Hello! " + name + "'s the name! How do you do?";
        }
        public static string GenerateCustomizedHelloAgain(FOPersonBase person)
        {
            Random rand = new Random(Core.GlobalTick.Tick);
            int opener = rand.Next(0, 6);
            if (opener != 0) { return "Oh, hey again!"; }
            else return "Hello again.";
        }
        public static string[] GenerateFriendlyNPCIntro(FOPersonBase person)
        {
            string name = person.Flavor.FirstName;
            string lineOne = "I'm on duty, make it quick.";
            // No last-name fallback here, unlike GenerateCustomizedIntro.
            string lineTwo = "Its nice to meet you.  I'm " + name + ".";
            string lineThree = "Hello! " + name + "'s the name! How do you do?";
            return new string[] { lineOne, lineTwo, lineThree };
        }
        public static string[] HiNPCHowRU()
        {
            string lineOne = "Hi!";
            string lineTwo = "Hello!";
            return new string [] { lineOne, lineTwo };
        }
        public static string[] HiNPCHowRU(FOPersonBase person)
        {
            string name = person.Flavor.FirstName;
            string lineOne = "Nice to meet you, " + name + "!";
            string lineTwo = "Not so shabby, " + name + "!  Nice day, huh? ";
            return new string[] { lineOne, lineTwo };
        }
        /// <summary>
        /// These public arrays are shared, so replacing an element changes the line for every
        /// caller.
        /// </summary>
        public static string[] SPEAKER_NiceToMeet = { "Nice to meet you!", "Hi!" };
        public static string[] IWantQuest = { "I need to make a couple quick bucks.  Got any work you need done?" };
        public static string[] IHaveQuestion = { "I'm in need of a mercenary.", "I'm looking to hire protection." };
        public static string[] ITrollYou = { "You fucking what, mate?" };
    }
}

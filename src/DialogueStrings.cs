/*
 * Fixed conversation lines, each kept in a string array so a caller can pick among variants; all
 * but SPEAKER_genericAgree hold a single line. The arrays are public and shared, so writing an
 * element changes it for every reader.
 */
namespace Zalnovel
{
    public static class DialogueStrings
    {
        public static string[] SPEAKER_genericAgree = { "Sure.", "I agree."};
        public static string[] PLAYER_conversation = { "It is such a great day today." };
        public static string[] uWannaSayThatAgain = { "What the fuck did you just say to me?" };
        public static string[] BodyguardInvitation = { "Wanna team up?" };
        public static string[] PLAYER_kthxbai = { "Okay, thanks!  Goodbye." };
        public static string[] Disgusted = { "Ugh, what the fuck?  Get outta here." };
        public static string[] PermanentFuckoff = { "Get lost and stay lost." };
        public static string[] PartnershipDecline = { "No thanks.  At least not until there's something in it for me." };
        public static string[] NotEnoughMoney = { "Not enough money." };
        public static string[] Offer5000 = { "Five grand." };
        public static string[] SPEAKER_YeahIMightHaveSomeWork = { "Yeah, I might have some work." };
    }
}

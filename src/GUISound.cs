/*
 * Enumerates eight interface sounds, all named with a HACKING prefix, such as clicks and
 * countdowns.
 */
namespace Zalnovel
{
    public enum GUISound
    {
        HACKING_CLICK,
        HACKING_CLICK_BAD,
        HACKING_CLICK_GOOD,
        HACKING_FAILURE,
        HACKING_SUCCESS,
        HACKING_COUNTDOWN_CRACK_PASS,
        HACKING_MOVE_CURSOR,
        HACKING_COUNTDOWN_IP_FIND
    }
}

/*
 * Lists generic dialogue kinds; Introduction is its only member.
 */
using GTA;

namespace Zalnovel
{
    public enum GenericDialogueType
    {
        Introduction
    }
}

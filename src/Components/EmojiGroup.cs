/*
 * Pairs a group name with a read-only list of emoji strings.
 */
using System.Collections.Generic;

namespace SendMessageManagerFrontend.Components
{
    public record EmojiGroup(string Name, IReadOnlyList<string> Emojis);
}

/*
 * Exposes a fixed, read-only list of four emoji groups, created once; each group is built from one
 * emoji, which also opens its list, and then the list itself.
 */
namespace SendMessageManagerFrontend.Components;

/// <summary>
/// The emoji groups that EmojiPicker offers.
/// </summary>
public static class EmojiData
{
    public static IReadOnlyList<EmojiGroup> Groups { get; } =
    [
        new("😀", ["😀", "😃", "😄", "😁", "😆", "😅", "😂", "🙂", "😉", "😊", "😍", "😘", "😎", "🤔", "😢", "😭", "😡", "🥳", "😴", "🤗"]),
        new("👍", ["👍", "👎", "👏", "🙌", "🙏", "👋", "🤝", "💪", "👌", "✌️", "🤞", "👉", "👀", "💯"]),
        new("❤️", ["❤️", "🧡", "💛", "💚", "💙", "💜", "🖤", "💔", "💕", "💖", "✨", "⭐", "🔥", "🎉"]),
        new("📅", ["📅", "⏰", "📞", "📱", "💬", "📢", "📌", "✅", "❌", "⚠️", "💰", "🎁", "🏥", "🚗"]),
    ];
}

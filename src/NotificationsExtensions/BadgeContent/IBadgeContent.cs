using System.Diagnostics;

namespace NotificationsExtensions.BadgeContent
{
    public enum GlyphValue 
    {
        None,
        Activity,
        Alert,
        Available,
        Away,
        Busy,
        NewMessage,
        Paused,
        Playing,
        Unavailable,
        Error,
        Attention
    }

    public interface IBadgeNotificationContent : INotificationContent
    {
        /// <summary>
        /// Creates a <c>BadgeNotification</c> out of this content.
        /// </summary>
        /// <returns>The new badge notification.</returns>
        Windows.UI.Notifications.BadgeNotification CreateNotification();
    }
}

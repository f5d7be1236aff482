/*
 * Builds a ToastText01 toast. The factory returns an internal class whose base is set up with the
 * "toast" root, the template name, no images and one text slot. TextBodyWrap exposes that slot,
 * and CreateNotification wraps the generated XML in a ToastNotification.
 */
using Windows.UI.Notifications;

namespace NotificationsExtensions.ToastContent
{
    public interface IToastText01 : INotificationContent
    {
        /// <summary>
        /// The body text, wrapped over up to four lines.
        /// </summary>
        INotificationContentText TextBodyWrap { get; }

        ToastNotification CreateNotification();
    }

    internal sealed class ToastText01 : NotificationContentBase, IToastText01
    {
        public ToastText01() : base("toast", "ToastText01", 0, 1)
        {
        }

        public INotificationContentText TextBodyWrap => Texts[0];

        public ToastNotification CreateNotification()
        {
            return new ToastNotification(GetXml());
        }
    }

    public static class ToastContentFactory
    {
        public static IToastText01 CreateToastText01() => new ToastText01();
    }
}

/*
 * Square tile content exposing one read-only INotificationContentImage through Image.
 */
namespace NotificationsExtensions.TileContent
{
    public interface ITileSquareImage : ISquareTileNotificationContent
    {
        INotificationContentImage Image { get; }
    }
}

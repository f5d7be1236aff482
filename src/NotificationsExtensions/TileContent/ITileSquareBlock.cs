namespace NotificationsExtensions.TileContent
{
    public interface ITileSquareBlock : ISquareTileNotificationContent
    {
        /// <summary>
        /// The required <c>HintTextStyle</c> text.
        /// </summary>
        INotificationContentText TextBlock { get; }

        /// <summary>
        /// An optional <c>TileSubBlockText</c> text.
        /// </summary>
        INotificationContentText TextSubBlock { get; }
    }
}

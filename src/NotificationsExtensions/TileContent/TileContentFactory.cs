/*
 * Builds the XML payload for Windows tile notifications. Each factory method returns the same
 * internal class, set up with a template name and a count of image and text slots, and hands it
 * out as the interface for that template. A wide tile can carry a square content. Its MoreBindings
 * override appends the square's binding after the wide one, and CreateNotification wraps the
 * finished XML in a TileNotification.
 */
using Windows.UI.Notifications;

namespace NotificationsExtensions.TileContent
{
    public enum TileBranding
    {
        None,
        Logo,
        Name
    }

    public interface ITileNotificationContent : INotificationContent
    {
        TileBranding Branding { get; set; }

        TileNotification CreateNotification();
    }

    public interface ISquareTileNotificationContent : ITileNotificationContent
    {
    }

    public interface IWideTileNotificationContent : ITileNotificationContent
    {
        /// <summary>
        /// The square binding sent along with the wide one.
        /// </summary>
        ISquareTileNotificationContent SquareContent { get; set; }
    }

    public interface ITileWideImage : IWideTileNotificationContent
    {
        INotificationContentImage Image { get; }
    }

    public interface ITileWideText09 : IWideTileNotificationContent
    {
        INotificationContentText TextHeading { get; }

        INotificationContentText TextBodyWrap { get; }
    }

    public interface ITileSquareText02 : ISquareTileNotificationContent
    {
        INotificationContentText TextHeading { get; }

        INotificationContentText TextBodyWrap { get; }
    }

    /// <summary>
    /// One class serves every tile template here. Each interface exposes only the slots its
    /// template has, so the indexes below rely on the counts the factory passes.
    /// </summary>
    internal sealed class TileNotificationContent : NotificationContentBase, ITileWideImage, ITileWideText09, ITileSquareImage, ITileSquareText02, ISquareTileInternal
    {
        public TileNotificationContent(string template, int images, int texts) : base("tile", template, images, texts)
        {
        }

        /// <summary>
        /// Relies on the factory having given this template one image slot, as TileWideImage and
        /// TileSquareImage get.
        /// </summary>
        public INotificationContentImage Image => Images[0];

        public INotificationContentText TextHeading => Texts[0];

        /// <summary>
        /// Texts[1] exists only for the text templates, which the factory creates with two text
        /// slots.
        /// </summary>
        public INotificationContentText TextBodyWrap => Texts[1];

        /// <summary>
        /// When this is null, MoreBindings adds nothing and only the wide binding is written.
        /// </summary>
        public ISquareTileNotificationContent SquareContent { get; set; }

        public TileNotification CreateNotification()
        {
            return new TileNotification(GetXml());
        }

        protected override string MoreBindings()
        {
            // The square binding is written using the wide content's language, base URI, branding
            // and image-query setting. The cast expects a square content made by
            // TileContentFactory, which implements ISquareTileInternal.
            return SquareContent == null ? "" : ((ISquareTileInternal)SquareContent).SerializeBinding(Lang, BaseUri, Branding, AddImageQuery);
        }
    }

    public static class TileContentFactory
    {
        public static ITileWideImage CreateTileWideImage() => new TileNotificationContent("TileWideImage", 1, 0);

        public static ITileSquareImage CreateTileSquareImage() => new TileNotificationContent("TileSquareImage", 1, 0);

        /// <summary>
        /// The arguments are the template name, the image count and the text count. Zero images and
        /// two texts here map TextHeading and TextBodyWrap to Texts[0] and Texts[1].
        /// </summary>
        public static ITileWideText09 CreateTileWideText09() => new TileNotificationContent("TileWideText09", 0, 2);

        public static ITileSquareText02 CreateTileSquareText02() => new TileNotificationContent("TileSquareText02", 0, 2);
    }
}

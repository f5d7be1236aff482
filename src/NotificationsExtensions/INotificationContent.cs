namespace NotificationsExtensions
{
    public interface INotificationContent
    {
        /// <summary>
        /// Gets the XML content as a string.
        /// </summary>
        string GetContent();

        /// <summary>
        /// Gets the XML content.
        /// </summary>
        Windows.Data.Xml.Dom.XmlDocument GetXml();

    }

    public interface INotificationContentText
    {
        string Text { get; set; }

        string Lang { get; set; }
    }

    public interface INotificationContentImage
    {
        string Src { get; set; }

        string Alt { get; set; }

        bool AddImageQuery { get; set; }
    }
}

namespace NotificationsExtensions.TileContent
{
    /// <summary>
    /// This interface is for implementing Square tile notification content.
    /// </summary>
    internal interface ISquareTileInternal
    {
        /// <summary>
        /// Serializes the contents of a square tile binding to XML.
        /// </summary>
        /// <param name="globalLang">Parent tile notification's language, which each text element inherits unless overridden.</param>
        /// <param name="globalBaseUri">Parent tile notification's base URI, which each image element inherits unless overridden.</param>
        /// <param name="globalBranding">Parent tile notification's branding, which each image element inherits unless overridden.</param>
        /// <param name="globalAddImageQuery">Parent tile notification's AddImageQuery value, which each image element inherits unless overridden.</param>
        /// <returns>An XML <c>&lt;binding template="tileSquare###"&gt;</c> element.</returns>
        string SerializeBinding(string globalLang, string globalBaseUri, TileBranding globalBranding, bool globalAddImageQuery);

    }
}

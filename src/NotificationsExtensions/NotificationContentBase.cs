/*
 * Builds a tile or toast notification, either as an XML string or as a Windows XmlDocument. A
 * subclass supplies the root element name, the template name and how many image and text slots the
 * template has. Callers fill those slots, then GetContent writes the root element, a visual, this
 * binding and any further bindings from MoreBindings. SerializeBinding is public, so another
 * content object can embed this binding and pass its own settings; only the settings that differ
 * are written again. Empty values are left out and the others are XML-escaped.
 */
using System.Linq;
using System.Security;
using System.Text;
using NotificationsExtensions.TileContent;

namespace NotificationsExtensions
{
    /// <summary>
    /// Plain holder for one text slot; SerializeBinding reads Text and Lang.
    /// </summary>
    internal sealed class NotificationContentText : INotificationContentText
    {
        public string Text { get; set; }

        public string Lang { get; set; }
    }

    internal sealed class NotificationContentImage : INotificationContentImage
    {
        public string Src { get; set; }

        public string Alt { get; set; }

        /// <summary>
        /// Honoured only when neither the binding nor the enclosing content already asks for the
        /// image query.
        /// </summary>
        public bool AddImageQuery { get; set; }
    }

    /// <summary>
    /// Writes the XML shared by every tile and toast template: a visual holding a binding
    /// of numbered image and text elements, each setting written only where it overrides its parent.
    /// </summary>
    internal abstract class NotificationContentBase : INotificationContent
    {
        private readonly string root, template;

        protected NotificationContentBase(string root, string template, int images, int texts)
        {
            this.root = root;
            this.template = template;
            // Each slot gets its own object, so setting one image or text never changes another.
            Images = Enumerable.Range(0, images).Select(i => new NotificationContentImage()).ToArray();
            Texts = Enumerable.Range(0, texts).Select(i => new NotificationContentText()).ToArray();
        }

        /// <summary>
        /// There is no setter: callers fill the existing slots but cannot change how many there
        /// are.
        /// </summary>
        protected INotificationContentImage[] Images { get; }

        protected INotificationContentText[] Texts { get; }

        public string Lang { get; set; }

        public string BaseUri { get; set; }

        /// <summary>
        /// Defaults to Logo, the same value GetContent compares against, so the default writes no
        /// branding attribute.
        /// </summary>
        public TileBranding Branding { get; set; } = TileBranding.Logo;

        public bool AddImageQuery { get; set; }

        public string GetContent()
        {
            // The visual is compared with null, null, Logo and false, so it carries every setting
            // that has been set. SerializeBinding then gets this object's own values, and its
            // Overrides call writes nothing more on the binding.
            return "<" + root + "><visual version='1'" + Overrides(null, null, TileBranding.Logo, false) + ">"
                + SerializeBinding(Lang, BaseUri, Branding, AddImageQuery) + MoreBindings() + "</visual></" + root + ">";
        }

        public Windows.Data.Xml.Dom.XmlDocument GetXml()
        {
            var xml = new Windows.Data.Xml.Dom.XmlDocument();
            xml.LoadXml(GetContent());
            return xml;
        }

        public string SerializeBinding(string globalLang, string globalBaseUri, TileBranding globalBranding, bool globalAddImageQuery)
        {
            var xml = new StringBuilder("<binding template='" + template + "'" + Overrides(globalLang, globalBaseUri, globalBranding, globalAddImageQuery) + ">");
            bool addImageQuery = AddImageQuery || globalAddImageQuery;
            // Image and text ids start at 1, matching the template's numbered slots.
            for (int i = 0; i < Images.Length; i++)
                xml.Append("<image id='" + (i + 1) + "'" + Attribute("src", Images[i].Src) + Attribute("alt", Images[i].Alt)
                    + (Images[i].AddImageQuery && !addImageQuery ? " addImageQuery='true'" : "") + "/>");
            for (int i = 0; i < Texts.Length; i++)
                xml.Append("<text id='" + (i + 1) + "'" + Attribute("lang", Texts[i].Lang) + ">" + SecurityElement.Escape(Texts[i].Text ?? "") + "</text>");
            return xml.Append("</binding>").ToString();
        }

        /// <summary>
        /// Subclasses return the XML of extra bindings, placed inside the visual after this one.
        /// </summary>
        protected virtual string MoreBindings()
        {
            return "";
        }

        private string Overrides(string lang, string baseUri, TileBranding branding, bool addImageQuery)
        {
            // An attribute is written only where it differs from the parent's value. Attribute
            // also drops empty values, so Lang "" against a parent's null writes nothing.
            // addImageQuery is only ever written as true.
            return (Lang != lang ? Attribute("lang", Lang) : "") + (BaseUri != baseUri ? Attribute("baseUri", BaseUri) : "")
                + (Branding != branding ? Attribute("branding", Branding.ToString().ToLowerInvariant()) : "")
                + (AddImageQuery && !addImageQuery ? " addImageQuery='true'" : "");
        }

        private static string Attribute(string name, string value)
        {
            // SecurityElement.Escape also escapes the apostrophe, which keeps the single-quoted
            // attribute intact.
            return string.IsNullOrEmpty(value) ? "" : " " + name + "='" + SecurityElement.Escape(value) + "'";
        }
    }
}

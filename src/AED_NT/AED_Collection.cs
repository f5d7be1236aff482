/*
 * Stores word entries: AEDCollection holds a word and its definition and copies itself with Clone,
 * while AED_Collection keeps an observable list of such entries together with two file names and a
 * description fixed at construction.
 */
using System.Collections.ObjectModel;

using Windows.Storage;

using System.Xml.Serialization;
using AED_WN_CSharp;

namespace AED_NT
{
    public class AEDCollection
    {
        public string Word { get; set; }
        public string Definition { get; set; }

        /// <summary>
        /// XmlSerializer skips ID, so an entry written to XML and read back comes back without an
        /// ID.
        /// </summary>
        [XmlIgnore]
        public string ID { get; set; }

        public AEDCollection Clone()
        {
            return new AEDCollection()
            {
                Word = this.Word,
                Definition = this.Definition,
                ID = this.ID
            };
        }
    }

    public class AED_Collection
    {
        public ObservableCollection<AEDCollection> CollectionList;

        private string _filename, _oldFilename, _description;
        public string Filename { get { return _filename; } }

        public AED_Collection(string filename, string oldFilename, string description)
        {
            _filename = filename;
            _oldFilename = oldFilename;
            _description = description;

            CollectionList = new ObservableCollection<AEDCollection>();
            
        }
    }
}

/*
 * Data item for a picture with link, caption and position index; only caption visibility notifies
 * bound views when it changes.
 */
using System;
using System.ComponentModel;
using Windows.UI.Xaml;

namespace AED
{
    public class PictureModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Plain properties: changes made after binding do not refresh the UI.
        /// </summary>
        public string Link { get; set; }
        public string Caption { get; set; }
        public int Index { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Captions start hidden; the setter raises PropertyChanged only on an actual change, so
        /// setting the same value twice notifies once.
        /// </summary>
        private Visibility _captionVisibility = Visibility.Collapsed;
        public Visibility CaptionVisibility
        {
            get
            {
                return _captionVisibility;
            }
            set
            {
                if (_captionVisibility != value)
                {
                    _captionVisibility = value;
                    NotifyPropertyChanged("CaptionVisibility");
                }
            }
        }
    }
}

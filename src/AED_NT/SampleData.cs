/*
 * Holds two observable lists, one of definition Render rows and one of RelationRender rows. Both
 * are auto-properties with no initializer, so each stays null until assigned.
 */
using System.Collections.ObjectModel;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Popups;


using Windows.Storage;
using Windows.Storage.Streams;
using Windows.UI.Core;


namespace AED_NT
{
    public class SampleData
    {
        public ObservableCollection<Render> SampleRenderList { get; set; }

        public ObservableCollection<RelationRender> SampleRelationList { get; set; }
    }
}

using Windows.UI.Xaml.Controls;
using AED.Store;

namespace Callisto
{
}

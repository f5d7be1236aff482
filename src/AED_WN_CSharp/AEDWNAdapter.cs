using Callisto;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Background;
using Windows.Networking.Connectivity;
using Windows.Storage;
using Windows.Storage.Streams;
using System.ServiceModel;
using System.ServiceModel.Channels;
using HJDictSOAP;

namespace AED_WN_CSharp
{
}

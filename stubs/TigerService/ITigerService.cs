// Stand-in for TigerService: the service side of the contract in the app's
// TigerServiceReference/Reference.cs, under the same namespaces, so the app's client talks to it
// unchanged.
using System.ServiceModel;

namespace TigerService
{
    [ServiceContract(Namespace = "http://TigerService.Service")]
    public interface ITigerService
    {
        [OperationContract]
        void connect(string openvpnPath, string configPath);

        [OperationContract]
        void disconnect();

        [OperationContract]
        Utils.ConnectionState getVPNConnectionState();

        [OperationContract]
        string getLog();

        [OperationContract]
        void resetLog();
    }
}

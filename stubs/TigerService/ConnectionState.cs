// Stand-in for TigerService: the connection state as the app's Reference.cs reads it.
using System.Runtime.Serialization;

namespace TigerService.Utils
{
    [DataContract(Name = "ConnectionState", Namespace = "http://schemas.datacontract.org/2004/07/TigerService.Utils")]
    public enum ConnectionState
    {
        [EnumMember]
        DISCONNECTED = 0,

        [EnumMember]
        CONNECTING = 1,

        [EnumMember]
        CONNECTED = 2,
    }
}

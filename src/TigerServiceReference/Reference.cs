namespace CallaTro.TigerServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://TigerService.Service", ConfigurationName="TigerServiceReference.ITigerService")]
    public interface ITigerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://TigerService.Service/ITigerService/connect", ReplyAction="http://TigerService.Service/ITigerService/connectResponse")]
        void connect(string openvpnPath, string configPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://TigerService.Service/ITigerService/connect", ReplyAction="http://TigerService.Service/ITigerService/connectResponse")]
        System.Threading.Tasks.Task connectAsync(string openvpnPath, string configPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://TigerService.Service/ITigerService/disconnect", ReplyAction="http://TigerService.Service/ITigerService/disconnectResponse")]
        void disconnect();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://TigerService.Service/ITigerService/disconnect", ReplyAction="http://TigerService.Service/ITigerService/disconnectResponse")]
        System.Threading.Tasks.Task disconnectAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://TigerService.Service/ITigerService/getVPNConnectionState", ReplyAction="http://TigerService.Service/ITigerService/getVPNConnectionStateResponse")]
        ConnectionState getVPNConnectionState();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://TigerService.Service/ITigerService/getVPNConnectionState", ReplyAction="http://TigerService.Service/ITigerService/getVPNConnectionStateResponse")]
        System.Threading.Tasks.Task<ConnectionState> getVPNConnectionStateAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://TigerService.Service/ITigerService/getLog", ReplyAction="http://TigerService.Service/ITigerService/getLogResponse")]
        string getLog();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://TigerService.Service/ITigerService/getLog", ReplyAction="http://TigerService.Service/ITigerService/getLogResponse")]
        System.Threading.Tasks.Task<string> getLogAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://TigerService.Service/ITigerService/resetLog", ReplyAction="http://TigerService.Service/ITigerService/resetLogResponse")]
        void resetLog();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://TigerService.Service/ITigerService/resetLog", ReplyAction="http://TigerService.Service/ITigerService/resetLogResponse")]
        System.Threading.Tasks.Task resetLogAsync();
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConnectionState", Namespace="http://schemas.datacontract.org/2004/07/TigerService.Utils")]
    public enum ConnectionState : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DISCONNECTED = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONNECTING = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CONNECTED = 2,
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TigerServiceClient : System.ServiceModel.ClientBase<CallaTro.TigerServiceReference.ITigerService>, CallaTro.TigerServiceReference.ITigerService {
        
        public TigerServiceClient() {
        }
        
        public void connect(string openvpnPath, string configPath) {
            base.Channel.connect(openvpnPath, configPath);
        }
        
        public System.Threading.Tasks.Task connectAsync(string openvpnPath, string configPath) {
            return base.Channel.connectAsync(openvpnPath, configPath);
        }
        
        public void disconnect() {
            base.Channel.disconnect();
        }
        
        public System.Threading.Tasks.Task disconnectAsync() {
            return base.Channel.disconnectAsync();
        }
        
        public CallaTro.TigerServiceReference.ConnectionState getVPNConnectionState() {
            return base.Channel.getVPNConnectionState();
        }
        
        public System.Threading.Tasks.Task<CallaTro.TigerServiceReference.ConnectionState> getVPNConnectionStateAsync() {
            return base.Channel.getVPNConnectionStateAsync();
        }
        
        public string getLog() {
            return base.Channel.getLog();
        }
        
        public System.Threading.Tasks.Task<string> getLogAsync() {
            return base.Channel.getLogAsync();
        }
        
        public void resetLog() {
            base.Channel.resetLog();
        }
        
        public System.Threading.Tasks.Task resetLogAsync() {
            return base.Channel.resetLogAsync();
        }
    }
}

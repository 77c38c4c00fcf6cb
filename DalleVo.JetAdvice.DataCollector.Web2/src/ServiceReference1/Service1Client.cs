namespace DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddRanges", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddRangesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string clientGUID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string ranges;
        
        public AddRangesRequest() {
        }
        
        public AddRangesRequest(string clientGUID, string ranges) {
            this.clientGUID = clientGUID;
            this.ranges = ranges;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddRangesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddRangesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string Error;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string result;
        
        public AddRangesResponse() {
        }
        
        public AddRangesResponse(string Error, string result) {
            this.Error = Error;
            this.result = result;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddRanges2", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddRanges2Request {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string clientGUID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public bool Exclude;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string ranges;
        
        public AddRanges2Request() {
        }
        
        public AddRanges2Request(string clientGUID, bool Exclude, string ranges) {
            this.clientGUID = clientGUID;
            this.Exclude = Exclude;
            this.ranges = ranges;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddRanges2Response", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddRanges2Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string Error;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string result;
        
        public AddRanges2Response() {
        }
        
        public AddRanges2Response(string Error, string result) {
            this.Error = Error;
            this.result = result;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddRanges3", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddRanges3Request {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string clientGUID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public bool Exclude;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string ranges;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string rangeName;
        
        public AddRanges3Request() {
        }
        
        public AddRanges3Request(string clientGUID, bool Exclude, string ranges, string rangeName) {
            this.clientGUID = clientGUID;
            this.Exclude = Exclude;
            this.ranges = ranges;
            this.rangeName = rangeName;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddRanges3Response", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class AddRanges3Response {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string Error;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string result;
        
        public AddRanges3Response() {
        }
        
        public AddRanges3Response(string Error, string result) {
            this.Error = Error;
            this.result = result;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class Service1Client : System.ServiceModel.ClientBase<DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.IService1>, IService1 {
        
        public Service1Client() {
        }
        
        public Service1Client(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public Service1Client(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Service1Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public Service1Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.RegisterResponse DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.IService1.Register(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.RegisterRequest request) {
            return base.Channel.Register(request);
        }
        
        public string Register(string accountName, string IP, string clientName, string clientVersion, out string Error) {
            DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.RegisterRequest inValue = new DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.RegisterRequest();
            inValue.accountName = accountName;
            inValue.IP = IP;
            inValue.clientName = clientName;
            inValue.clientVersion = clientVersion;
            DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.RegisterResponse retVal = ((DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.IService1)(this)).Register(inValue);
            Error = retVal.Error;
            return retVal.RegisterResult;
        }
        
        public System.Threading.Tasks.Task<DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.RegisterResponse> RegisterAsync(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.RegisterRequest request) {
            return base.Channel.RegisterAsync(request);
        }
        
        public string UnRegister(string accountName, string clientGUID) {
            return base.Channel.UnRegister(accountName, clientGUID);
        }
        
        public System.Threading.Tasks.Task<string> UnRegisterAsync(string accountName, string clientGUID) {
            return base.Channel.UnRegisterAsync(accountName, clientGUID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.GetDataSetResponse DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.IService1.GetDataSet(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.GetDataSetRequest request) {
            return base.Channel.GetDataSet(request);
        }
        
        public string GetDataSet(string clientGUID, DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.DataSets dataset, out string Error) {
            DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.GetDataSetRequest inValue = new DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.GetDataSetRequest();
            inValue.clientGUID = clientGUID;
            inValue.dataset = dataset;
            DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.GetDataSetResponse retVal = ((DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.IService1)(this)).GetDataSet(inValue);
            Error = retVal.Error;
            return retVal.GetDataSetResult;
        }
        
        public System.Threading.Tasks.Task<DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.GetDataSetResponse> GetDataSetAsync(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.GetDataSetRequest request) {
            return base.Channel.GetDataSetAsync(request);
        }
        
        public string SetDataSet(string clientGUID, DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.DataSets dataset, string reply) {
            return base.Channel.SetDataSet(clientGUID, dataset, reply);
        }
        
        public System.Threading.Tasks.Task<string> SetDataSetAsync(string clientGUID, DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.DataSets dataset, string reply) {
            return base.Channel.SetDataSetAsync(clientGUID, dataset, reply);
        }
        
        public string LogMessage(string clientGUID, string message) {
            return base.Channel.LogMessage(clientGUID, message);
        }
        
        public System.Threading.Tasks.Task<string> LogMessageAsync(string clientGUID, string message) {
            return base.Channel.LogMessageAsync(clientGUID, message);
        }
        
        public string ErrMessage(string clientGUID, string message) {
            return base.Channel.ErrMessage(clientGUID, message);
        }
        
        public System.Threading.Tasks.Task<string> ErrMessageAsync(string clientGUID, string message) {
            return base.Channel.ErrMessageAsync(clientGUID, message);
        }
        
        public string Hello(string parm) {
            return base.Channel.Hello(parm);
        }
        
        public System.Threading.Tasks.Task<string> HelloAsync(string parm) {
            return base.Channel.HelloAsync(parm);
        }
        
        public string Flush(string clientGUID) {
            return base.Channel.Flush(clientGUID);
        }
        
        public System.Threading.Tasks.Task<string> FlushAsync(string clientGUID) {
            return base.Channel.FlushAsync(clientGUID);
        }
        
        public string StartMe(string accountName, string IP, string clientName, string clientVersion) {
            return base.Channel.StartMe(accountName, IP, clientName, clientVersion);
        }
        
        public System.Threading.Tasks.Task<string> StartMeAsync(string accountName, string IP, string clientName, string clientVersion) {
            return base.Channel.StartMeAsync(accountName, IP, clientName, clientVersion);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRangesResponse DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.IService1.AddRanges(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRangesRequest request) {
            return base.Channel.AddRanges(request);
        }
        
        public string AddRanges(string clientGUID, string ranges, out string result) {
            DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRangesRequest inValue = new DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRangesRequest();
            inValue.clientGUID = clientGUID;
            inValue.ranges = ranges;
            DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRangesResponse retVal = ((DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.IService1)(this)).AddRanges(inValue);
            result = retVal.result;
            return retVal.Error;
        }
        
        public System.Threading.Tasks.Task<DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRangesResponse> AddRangesAsync(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRangesRequest request) {
            return base.Channel.AddRangesAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges2Response DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.IService1.AddRanges2(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges2Request request) {
            return base.Channel.AddRanges2(request);
        }
        
        public string AddRanges2(string clientGUID, bool Exclude, string ranges, out string result) {
            DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges2Request inValue = new DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges2Request();
            inValue.clientGUID = clientGUID;
            inValue.Exclude = Exclude;
            inValue.ranges = ranges;
            DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges2Response retVal = ((DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.IService1)(this)).AddRanges2(inValue);
            result = retVal.result;
            return retVal.Error;
        }
        
        public System.Threading.Tasks.Task<DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges2Response> AddRanges2Async(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges2Request request) {
            return base.Channel.AddRanges2Async(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges3Response DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.IService1.AddRanges3(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges3Request request) {
            return base.Channel.AddRanges3(request);
        }
        
        public string AddRanges3(string clientGUID, bool Exclude, string ranges, string rangeName, out string result) {
            DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges3Request inValue = new DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges3Request();
            inValue.clientGUID = clientGUID;
            inValue.Exclude = Exclude;
            inValue.ranges = ranges;
            inValue.rangeName = rangeName;
            DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges3Response retVal = ((DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.IService1)(this)).AddRanges3(inValue);
            result = retVal.result;
            return retVal.Error;
        }
        
        public System.Threading.Tasks.Task<DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges3Response> AddRanges3Async(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges3Request request) {
            return base.Channel.AddRanges3Async(request);
        }
    }
}

namespace DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataSets", Namespace="http://schemas.datacontract.org/2004/07/DalleVo.JetAdvice.Common")]
    public enum DataSets : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Job = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Discover = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Collect = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Walk = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Main = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Trap = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Watch = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlertSetup = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeviceStatus = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RangeStatus = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        HttpCollect = 10,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference1.IService1")]
    public interface IService1 {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/Register", ReplyAction="http://tempuri.org/IDataReceiver/RegisterResponse")]
        DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.RegisterResponse Register(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.RegisterRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/Register", ReplyAction="http://tempuri.org/IDataReceiver/RegisterResponse")]
        System.Threading.Tasks.Task<DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.RegisterResponse> RegisterAsync(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.RegisterRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/UnRegister", ReplyAction="http://tempuri.org/IDataReceiver/UnRegisterResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Error")]
        string UnRegister(string accountName, string clientGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/UnRegister", ReplyAction="http://tempuri.org/IDataReceiver/UnRegisterResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Error")]
        System.Threading.Tasks.Task<string> UnRegisterAsync(string accountName, string clientGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/GetDataSet", ReplyAction="http://tempuri.org/IDataReceiver/GetDataSetResponse")]
        DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.GetDataSetResponse GetDataSet(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.GetDataSetRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/GetDataSet", ReplyAction="http://tempuri.org/IDataReceiver/GetDataSetResponse")]
        System.Threading.Tasks.Task<DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.GetDataSetResponse> GetDataSetAsync(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.GetDataSetRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/SetDataSet", ReplyAction="http://tempuri.org/IDataReceiver/SetDataSetResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Error")]
        string SetDataSet(string clientGUID, DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.DataSets dataset, string reply);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/SetDataSet", ReplyAction="http://tempuri.org/IDataReceiver/SetDataSetResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Error")]
        System.Threading.Tasks.Task<string> SetDataSetAsync(string clientGUID, DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.DataSets dataset, string reply);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/LogMessage", ReplyAction="http://tempuri.org/IDataReceiver/LogMessageResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Error")]
        string LogMessage(string clientGUID, string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/LogMessage", ReplyAction="http://tempuri.org/IDataReceiver/LogMessageResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Error")]
        System.Threading.Tasks.Task<string> LogMessageAsync(string clientGUID, string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/ErrMessage", ReplyAction="http://tempuri.org/IDataReceiver/ErrMessageResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Error")]
        string ErrMessage(string clientGUID, string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/ErrMessage", ReplyAction="http://tempuri.org/IDataReceiver/ErrMessageResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Error")]
        System.Threading.Tasks.Task<string> ErrMessageAsync(string clientGUID, string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/Hello", ReplyAction="http://tempuri.org/IDataReceiver/HelloResponse")]
        string Hello(string parm);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/Hello", ReplyAction="http://tempuri.org/IDataReceiver/HelloResponse")]
        System.Threading.Tasks.Task<string> HelloAsync(string parm);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/Flush", ReplyAction="http://tempuri.org/IDataReceiver/FlushResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Error")]
        string Flush(string clientGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/Flush", ReplyAction="http://tempuri.org/IDataReceiver/FlushResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Error")]
        System.Threading.Tasks.Task<string> FlushAsync(string clientGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/StartMe", ReplyAction="http://tempuri.org/IDataReceiver/StartMeResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Error")]
        string StartMe(string accountName, string IP, string clientName, string clientVersion);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/StartMe", ReplyAction="http://tempuri.org/IDataReceiver/StartMeResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Error")]
        System.Threading.Tasks.Task<string> StartMeAsync(string accountName, string IP, string clientName, string clientVersion);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/AddRanges", ReplyAction="http://tempuri.org/IDataReceiver/AddRangesResponse")]
        DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRangesResponse AddRanges(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRangesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/AddRanges", ReplyAction="http://tempuri.org/IDataReceiver/AddRangesResponse")]
        System.Threading.Tasks.Task<DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRangesResponse> AddRangesAsync(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRangesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/AddRanges2", ReplyAction="http://tempuri.org/IDataReceiver/AddRanges2Response")]
        DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges2Response AddRanges2(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/AddRanges2", ReplyAction="http://tempuri.org/IDataReceiver/AddRanges2Response")]
        System.Threading.Tasks.Task<DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges2Response> AddRanges2Async(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/AddRanges3", ReplyAction="http://tempuri.org/IDataReceiver/AddRanges3Response")]
        DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges3Response AddRanges3(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges3Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataReceiver/AddRanges3", ReplyAction="http://tempuri.org/IDataReceiver/AddRanges3Response")]
        System.Threading.Tasks.Task<DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges3Response> AddRanges3Async(DalleVo.JetAdvice.DataCollector.Web2.ServiceReference1.AddRanges3Request request);
    }
}

/*
 * Declares the contracts shared by the data collector: numeric error codes, the result a runner
 * returns, trace event identifiers, and the interfaces for database configuration, settings
 * storage, the running application, a WCF service contract, and a typed protocol. IDataReceiver
 * exchanges plain strings and reports failures through an out Error string. IProtocol exposes the
 * same kinds of calls with typed request and reply objects and no Error parameter. Both are
 * IDisposable, so whoever creates an instance is responsible for disposing it.
 */
using DalleVo.JetAdvice.Common;
using System;
using System.ServiceModel;

namespace DalleVo.JetAdvice.Common
{
    #region Enums
    //! Go to the database and replace all Faults and Enum Errorcodes values prior to modifing this file.
    public enum JetAdviceErrorCodes
    {
        /// <summary>
        /// FIRST (45) and LAST (65) bracket the named codes 46 through 64. Each value equals the
        /// matching Err_ member of TraceID, so casting the integer converts between the two enums.
        /// </summary>
        FIRST = 45,
        NoError = 46,
        NotActivate = 47,
        ServerError = 48,
        ServerError_UnknownAccountName = 49,
        ServerError_NoClientAvailable = 50,
        /// <summary>
        /// The values are listed out of numeric order here: NoInternetException is 51 and
        /// CommunicationException is 52. Code that matches by value is unaffected, but code that
        /// relies on declaration order is not.
        /// </summary>
        CommunicationException = 52,
        NoInternetException = 51,
        EndpointNotFoundException = 53,  
        TimeoutException = 54,
        ThreadAbortException = 55,
        ThreadInterruptException = 56,
        ProxyException = 57,
        Generic = 58,
        ServiceNotFound = 59,
        ServiceStatePendingTimeout = 60,
        ServiceCanNotBeStopped = 61,
        NoLocalIpFound = 62,
        ServiceCanNotBeStarted = 63,
        UnknownClientCode = 64,
        LAST = 65
    }
    public enum RunnerResult
    {
        /// <summary>
        /// Unknown is 0, the value a default-initialized RunnerResult holds.
        /// </summary>
        Unknown = 0,
        Stop = 1,
        Reload = 2
    }
    /// <summary>
    /// Values 0 to 44 identify runtime events. Values 45 to 65 repeat JetAdviceErrorCodes one for
    /// one, e.g. (TraceID)(int)JetAdviceErrorCodes.TimeoutException gives Err_TimeoutException
    /// (54).
    /// </summary>
    public enum TraceID
    {
        ServiceStarted = 0,
        RunnerStarted = 1,
        RunnerStopped = 2,
        RunnerAborted = 3,
        RequestJob = 4,
        PerformDiscoverJob = 5,
        PerformCollectJob = 6,
        PerformHttpCollectJob = 7,
        PerformWalkJob = 8,
        PerformRestartJob = 9,
        PerformStopJob = 10,
        PerformLoadWatchDefinitionJob = 11,
        PerformLoadAlertFilterJob = 12,
        PerformNoneJob = 13,
        JobProcessedIn = 14,
        WaitOnNextJob = 15,
        DiscoverRange = 16,
        GetDiscoverRequest = 17,
        DiscoveredIP = 18,
        Collect = 19,
        GetCollectRequest = 20,
        GetHttpCollectRequest = 21,
        CollectedIP = 22,
        WatchReply = 23,
        WatchReplyDetail = 24,
        TrapReply = 25,
        NumOfWatcherReportToSend = 26,
        WatcherRemoveIP = 27,
        WatcherJobsLeft = 28,
        WatcherAddJob = 29,
        TrapReceived = 30,
        AlertWatch_NewAlert = 31,
        AlertWatch_InactiveAlert = 32,
        AlertWatch_ReportInactivity = 33,
        AlertWatch_ReportAlert = 34,
        InternetGoingOnline = 35,
        InternetGoingOffline = 36,
        EndpointGoingOnline = 37,
        EndpointGoingOffline = 38,
        /// <summary>
        /// The Enter/Leave pairs mark the start and end of a communication, timeout or server-error
        /// condition.
        /// </summary>
        CommEnter = 39,
        CommLeave = 40,
        TimeoutEnter = 41,
        TimeoutLeave = 42,
        ServerErrorEnter = 43,
        ServerErrorLeave = 44,
        Err_First = 45,
        Err_None = 46,
        Err_NotActivate = 47,
        Err_ServerError = 48,
        Err_ServerError_UnknownAccountName = 49,
        Err_ServerError_NoClientAvailable = 50,
        Err_NoInternet = 51,
        Err_CommunicationException = 52,
        Err_EndpointNotFoundException = 53,
        Err_TimeoutException = 54,
        Err_ThreadAbortException = 55,
        Err_ThreadInterruptException = 56,
        Err_ProxyException = 57,
        Err_Generic = 58,
        Err_ServiceNotFound = 59,
        Err_ServiceStatePendingTimeout = 60,
        Err_ServiceCanNotBeStopped = 61,
        Err_NoLocalIpFound = 62,
        Err_ServiceCanNotBeStarted = 63,
        Err_UnknownClientCode = 64,
        Err_Last = 65
    }
    #endregion
    #region Common Interface
    public interface IDBConfig
    {
        string BaseConnectionString { get; }
    }
    
    /// <summary>
    /// RunService reports through RunnerResult whether the runner should stop or reload.
    /// </summary>
    public interface IDataCollectorRunner
    {
        RunnerResult RunService();
    }
    public interface IDataCollectorApplication
    {
        void Start();
        void Stop();
    }
    /// <summary>
    /// The GetValue overloads are chosen by the type of def, e.g. GetValue("k", 5) resolves to the
    /// int version.
    /// </summary>
    public interface IDataCollectorSettings
    {
        string GetValue(string key, string def);
        int GetValue(string key, int def);
        bool GetValue(string key, bool def);
        void setValue(string key, string value);
        void setValue(string key, int value);
        void setValue(string key, bool value);
        void clrValue(string key);
    }
    /// <summary>
    /// As a WCF service contract, every member marked with OperationContract is exposed remotely.
    /// Out parameters travel back in the reply message.
    /// </summary>
    [ServiceContract]
    public interface IDataReceiver : IDisposable 
    {
        /// <summary>
        /// Register returns a string and takes no clientGUID, while the later operations take
        /// clientGUID. Of the other operations, only StartMe and Hello also omit it.
        /// </summary>
        [OperationContract]
        string Register(out string Error, string accountName, string IP, string clientName, string clientVersion);

        [OperationContract]
        void UnRegister(out string Error, string accountName, string clientGUID);

        /// <summary>
        /// The DataSets argument selects which data set the string payload carries, in both
        /// directions.
        /// </summary>
        [OperationContract]
        string GetDataSet(out string Error, string clientGUID, Common.DataSets dataset);
        
        [OperationContract]
        void SetDataSet(out string Error, string clientGUID, Common.DataSets dataset, string reply);

        [OperationContract]
        void LogMessage(out string Error, string clientGUID, string message);

        [OperationContract]
        void ErrMessage(out string Error, string clientGUID, string message);

        /// <summary>
        /// Hello is the only operation without an out Error parameter.
        /// </summary>
        [OperationContract]
        string Hello(string parm);

        [OperationContract]
        void Flush(out string Error, string clientGUID);

        [OperationContract]
        void StartMe(out string Error, string accountName, string IP, string clientName, string clientVersion);

        /// <summary>
        /// WCF requires operation names to be unique within a contract, so the variants are named
        /// AddRanges, AddRanges2 and AddRanges3 instead of being overloads. Each one returns its
        /// outcome through out result.
        /// </summary>
        [OperationContract]
        void AddRanges(out string Error, string clientGUID, string ranges, out string result);

        [OperationContract]
        void AddRanges2(out string Error, string clientGUID, bool Exclude, string ranges, out string result);

        /// <summary>
        /// Here rangeName comes after the out result parameter, so callers must pass the arguments
        /// in that order.
        /// </summary>
        [OperationContract]
        void AddRanges3(out string Error, string clientGUID, bool Exclude, string ranges, out string result , string rangeName);
    }

    /// <summary>
    /// Unlike IDataReceiver, failures are not returned as an Error string.
    /// </summary>
    public interface IProtocol : IDisposable
    {
        void ProcessStat(ClientStatistics stat);
        string Hello(string parm);
        string Register(string accountName, string IP, string clientName, string clientVersion);
        void UnRegister(string accountName, string clientGUID);        
        JobRequest GetJobRequest(string clientGUID);
        /// <summary>
        /// Discover, collect, walk, watch and HTTP collect each pair a Get*Request call with a
        /// Set*Reply call keyed by clientGUID. Trap has only a reply, and alert setup, device
        /// status and range status have only requests.
        /// </summary>
        DiscoverRequest GetDiscoverRequest(string clientGUID);
        void SetDiscoverReply(string clientGUID, DiscoverReply reply);
        CollectRequest GetCollectRequest(string clientGUID);
        void SetCollectReply(string clientGUID, CollectReply reply);
        WalkRequest GetWalkRequest(string clientGUID);
        void SetWalkReply(string clientGUID, WalkReply reply);
        void SetTrapReply(string clientGUID, TrapReply reply);
        WatchRequest GetWatchRequest(string clientGUID);
        void SetWatchReply(string clientGUID, WatchReply reply);
        MainDB GetMainDB(string clientGUID);        
        void LogMessage(string clientGUID, string message);
        void ErrMessage(string clientGUID, string message);
        void Flush(string clientGUID);
        void StartMe(string accountName, string IP, string clientName, string clientVersion);        
        void AddRanges(string clientGUID, string ranges, out string result);
        AlertSetupRequest GetAlertSetupRequest(string clientGUID);
        DeviceStatusRequest GetDeviceStatusRequest(string clientGUID);
        RangeStatusRequest GetRangeStatusRequest(string clientGUID);

        void AddRanges2(string clientGUID, bool Exclude, string ranges, out string result);

        string ClientGUID_Name(string clientGUID);
        HttpCollectRequest GetHttpCollectRequest(string clientGUID);
        void SetHttpCollectReply(string clientGUID, HttpCollectReply reply);

        /// <summary>
        /// This mirrors IDataReceiver.AddRanges3, including the position of rangeName after the out
        /// result parameter.
        /// </summary>
        void AddRanges3(string clientGUID, bool Exclude, string ranges, out string result , string rangeName);
    }
   
    #endregion
}

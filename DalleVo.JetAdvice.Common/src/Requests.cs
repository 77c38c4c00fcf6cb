using System;
using System.Data;

namespace DalleVo.JetAdvice.Common
{
    // The data sets the server sends. Each (string) constructor reads what Compressor wrote; the
    // parameterless one gives the empty tables, for a server to fill.

    /// <summary>
    /// Job(Job): one row a job, done in order. Job is the job's name: Discover, Collect,
    /// HttpCollect, Walk, LoadWatchDefinition, LoadAlertFilter, Restart, Stop or None.
    /// </summary>
    public class JobRequest : DataSet
    {
        public JobRequest() : base("JobRequest")
        {
            Tables.Add("Job").Columns.Add("Job");
        }
        public JobRequest(string compressed) : this() { Compressor.FromCompressed(compressed, this); }
        public DataTable Job { get { return Tables["Job"]; } }
    }

    /// <summary>Range(From, To): the IP ranges to discover.</summary>
    public class DiscoverRequest : DataSet
    {
        public DiscoverRequest() : base("DiscoverRequest")
        {
            DataTable t = Tables.Add("Range");
            t.Columns.Add("From");
            t.Columns.Add("To");
        }
        public DiscoverRequest(string compressed) : this() { Compressor.FromCompressed(compressed, this); }
        public DataTable Range { get { return Tables["Range"]; } }
    }

    /// <summary>Collect(IP, Community, OidID int, Oid): the OIDs to read from each device.</summary>
    public class CollectRequest : DataSet
    {
        public CollectRequest() : base("CollectRequest")
        {
            DataTable t = Tables.Add("Collect");
            t.Columns.Add("IP");
            t.Columns.Add("Community");
            t.Columns.Add("OidID", typeof(int));
            t.Columns.Add("Oid");
        }
        public CollectRequest(string compressed) : this() { Compressor.FromCompressed(compressed, this); }
        public DataTable Collect { get { return Tables["Collect"]; } }
    }

    /// <summary>Walk(IP, Community, Oid): the subtrees to walk.</summary>
    public class WalkRequest : DataSet
    {
        public WalkRequest() : base("WalkRequest")
        {
            DataTable t = Tables.Add("Walk");
            t.Columns.Add("IP");
            t.Columns.Add("Community");
            t.Columns.Add("Oid");
        }
        public WalkRequest(string compressed) : this() { Compressor.FromCompressed(compressed, this); }
        public DataTable Walk { get { return Tables["Walk"]; } }
    }

    /// <summary>Watch(IP, Community, Oid, Alerts bool): the OIDs to watch; Alerts marks alert watching.</summary>
    public class WatchRequest : DataSet
    {
        public WatchRequest() : base("WatchRequest")
        {
            DataTable t = Tables.Add("Watch");
            t.Columns.Add("IP");
            t.Columns.Add("Community");
            t.Columns.Add("Oid");
            t.Columns.Add("Alerts", typeof(bool));
        }
        public WatchRequest(string compressed) : this() { Compressor.FromCompressed(compressed, this); }
        public DataTable Watch { get { return Tables["Watch"]; } }
    }

    /// <summary>Device(IP, DeviceTypeID int), DeviceType(DeviceTypeID int, ManufactorID int).</summary>
    public class AlertSetupRequest : DataSet
    {
        public AlertSetupRequest() : base("AlertSetupRequest")
        {
            DataTable t = Tables.Add("Device");
            t.Columns.Add("IP");
            t.Columns.Add("DeviceTypeID", typeof(int));
            t = Tables.Add("DeviceType");
            t.Columns.Add("DeviceTypeID", typeof(int));
            t.Columns.Add("ManufactorID", typeof(int));
        }
        public AlertSetupRequest(string compressed) : this() { Compressor.FromCompressed(compressed, this); }
        public DataTable Device { get { return Tables["Device"]; } }
        public DataTable DeviceType { get { return Tables["DeviceType"]; } }
    }

    /// <summary>HttpCollect(IP, Page): the web pages to fetch from each device.</summary>
    public class HttpCollectRequest : DataSet
    {
        public HttpCollectRequest() : base("HttpCollectRequest")
        {
            DataTable t = Tables.Add("HttpCollect");
            t.Columns.Add("IP");
            t.Columns.Add("Page");
        }
        public HttpCollectRequest(string compressed) : this() { Compressor.FromCompressed(compressed, this); }
        public DataTable HttpCollect { get { return Tables["HttpCollect"]; } }
    }

    /// <summary>Holds whatever tables the server sends.</summary>
    public class MainDB : DataSet
    {
        public MainDB() : base("MainDB") { }
        public MainDB(string compressed) : this() { Compressor.FromCompressed(compressed, this); }
    }

    /// <summary>Holds whatever tables the server sends.</summary>
    public class DeviceStatusRequest : DataSet
    {
        public DeviceStatusRequest() : base("DeviceStatusRequest") { }
        public DeviceStatusRequest(string compressed) : this() { Compressor.FromCompressed(compressed, this); }
    }

    /// <summary>Holds whatever tables the server sends.</summary>
    public class RangeStatusRequest : DataSet
    {
        public RangeStatusRequest() : base("RangeStatusRequest") { }
        public RangeStatusRequest(string compressed) : this() { Compressor.FromCompressed(compressed, this); }
    }
}

using System;
using System.Data;

namespace DalleVo.JetAdvice.Common
{
    // The data sets a collector sends back; Compressor.ToCompressed makes the string that goes.

    /// <summary>Device(IP, Oid, Value): what each discovered device answered.</summary>
    public class DiscoverReply : DataSet
    {
        public DiscoverReply() : base("DiscoverReply")
        {
            DataTable t = Tables.Add("Device");
            t.Columns.Add("IP");
            t.Columns.Add("Oid");
            t.Columns.Add("Value");
        }
        public DataTable Device { get { return Tables["Device"]; } }
    }

    /// <summary>Collect(IP, OidID int, Value): the values read for a CollectRequest.</summary>
    public class CollectReply : DataSet
    {
        public CollectReply() : base("CollectReply")
        {
            DataTable t = Tables.Add("Collect");
            t.Columns.Add("IP");
            t.Columns.Add("OidID", typeof(int));
            t.Columns.Add("Value");
        }
        public DataTable Collect { get { return Tables["Collect"]; } }
    }

    /// <summary>Walk(IP, Oid, Value): the values found by a walk.</summary>
    public class WalkReply : DataSet
    {
        public WalkReply() : base("WalkReply")
        {
            DataTable t = Tables.Add("Walk");
            t.Columns.Add("IP");
            t.Columns.Add("Oid");
            t.Columns.Add("Value");
        }
        public DataTable Walk { get { return Tables["Walk"]; } }
    }

    /// <summary>Watch(IP, Status, Action, Oid, Value): the watch reports, one row an OID.</summary>
    public class WatchReply : DataSet
    {
        public WatchReply() : base("WatchReply")
        {
            DataTable t = Tables.Add("Watch");
            t.Columns.Add("IP");
            t.Columns.Add("Status");
            t.Columns.Add("Action");
            t.Columns.Add("Oid");
            t.Columns.Add("Value");
        }
        public DataTable Watch { get { return Tables["Watch"]; } }
    }

    /// <summary>HttpCollect(IP, Page, Content): the fetched pages.</summary>
    public class HttpCollectReply : DataSet
    {
        public HttpCollectReply() : base("HttpCollectReply")
        {
            DataTable t = Tables.Add("HttpCollect");
            t.Columns.Add("IP");
            t.Columns.Add("Page");
            t.Columns.Add("Content");
        }
        public DataTable HttpCollect { get { return Tables["HttpCollect"]; } }
    }

    /// <summary>TrapsCollected: the traps received since the last batch went.</summary>
    public class TrapReply : DataSet
    {
        public TrapReply() : base("TrapReply")
        {
            Tables.Add(new TrapsCollectedDataTable());
        }
        public TrapsCollectedDataTable TrapsCollected { get { return (TrapsCollectedDataTable)Tables["TrapsCollected"]; } }

        public class TrapsCollectedDataTable : DataTable
        {
            public TrapsCollectedDataTable() : base("TrapsCollected")
            {
                Columns.Add("ClientGUID");
                Columns.Add("Enterprise");
                Columns.Add("AgentAddress");
                Columns.Add("GenericTrap", typeof(int));
                Columns.Add("SpecificTrap", typeof(int));
                Columns.Add("TimeStamp", typeof(int));
                Columns.Add("VarBinds");
                // Received is given in UTC, and written so.
                Columns.Add("Received", typeof(DateTime)).DateTimeMode = DataSetDateTime.Utc;
            }

            public DataRow AddTrapsCollectedRow(string clientGUID, string enterprise, string agentAddress, int genericTrap, int specificTrap, int timeStamp, string varBinds, DateTime received)
            {
                return Rows.Add(clientGUID, enterprise, agentAddress, genericTrap, specificTrap, timeStamp, varBinds, received);
            }
        }
    }

    /// <summary>
    /// Statistics of a client, for IProtocol.ProcessStat (not implemented there).
    /// </summary>
    public class ClientStatistics : DataSet
    {
        public ClientStatistics() : base("ClientStatistics") { }
    }
}

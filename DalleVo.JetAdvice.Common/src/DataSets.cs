namespace DalleVo.JetAdvice.Common
{
    /// <summary>
    /// The data sets a collector fetches from or sends to the server (IDataReceiver.GetDataSet /
    /// SetDataSet). WCF sends an enum member by name, so the names and numbers must stay those of
    /// the service proxy's copy (ServiceReference1.DataSets).
    /// </summary>
    public enum DataSets
    {
        Job = 0,
        Discover = 1,
        Collect = 2,
        Walk = 3,
        Main = 4,
        Trap = 5,
        Watch = 6,
        AlertSetup = 7,
        DeviceStatus = 8,
        RangeStatus = 9,
        HttpCollect = 10,
    }
}

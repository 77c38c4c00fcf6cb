/*
 * Declares internal request and reply types; only Device, with an IP and an ID, and DeviceType,
 * with a DeviceTypeID, have any members.
 */
using System;
using System.Security.Permissions;

namespace DalleVo.JetAdvice.DataCollector
{
    class RangeRequest
    {
    }
    class DeviceTypeRequest
    {
    }
    class OidsRequest
    {
    }
    class TimingRequest
    {
    }
    class Device
    {
        public string IP { get; set; }
        public int ID { get; set; }
    }
    class Range
    {
    }
    class DeviceType
    {
        public int DeviceTypeID { get; set; }
    }
    class Oids
    {
    }
    class DeviceReply
    {
    }
}

using System;
using System.Collections.Generic;

namespace DalleVo.JetAdvice.PrinterMib
{
    /// <summary>
    /// Hands the alert watchers the AlertFilter in force at the moment they ask.
    /// </summary>
    public interface IAlertFilterFactory
    {
        AlertFilter GetCurrentAlertFilter();
    }

    /// <summary>
    /// Holds the current AlertFilter: the default reporting rules and location translations plus
    /// the devices and device types last loaded. Load builds a new filter and swaps it in whole,
    /// so a watcher never sees a half-loaded one.
    /// </summary>
    public class AlertFilterFactory : IAlertFilterFactory
    {
        private volatile AlertFilter current;

        /// <summary>
        /// Starts with the defaults and no devices, so no vendor location is translated until
        /// Load is called.
        /// </summary>
        public AlertFilterFactory()
        {
            Load(new KeyValuePair<string, int>[0], new KeyValuePair<int, int>[0]);
        }

        public AlertFilter GetCurrentAlertFilter()
        {
            return current;
        }

        /// <summary>
        /// devices: IP → DeviceTypeID; deviceTypes: DeviceTypeID → ManufactorID. A repeated IP or
        /// device type throws (AlertFilter.AddDevices / AddDeviceType) and the current filter stays.
        /// </summary>
        public void Load(IEnumerable<KeyValuePair<string, int>> devices, IEnumerable<KeyValuePair<int, int>> deviceTypes)
        {
            AlertFilter filter = new AlertFilter();
            filter.AddDefaultReporting();
            filter.AddDefaultLocationTranslate();
            foreach (var d in devices)
                filter.AddDevices(d.Key, d.Value);
            foreach (var t in deviceTypes)
                filter.AddDeviceType(t.Key, t.Value);
            current = filter;
        }
    }
}

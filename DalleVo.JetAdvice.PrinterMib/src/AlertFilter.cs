/*
 * Decides whether a printer alert is reported now, after a delay, or never. AlertFilter holds four
 * collections: reporting rules, an IP-to-device-type map, a device-type-to-manufacturer map, and
 * per-manufacturer location translations. The Add methods fill these collections, and Reporting
 * then reads them. Reporting first matches the alert's own code and group against the active
 * rules. If none matches, it uses the device's manufacturer to translate the alert location into a
 * new code and group and tries the rules again. Failing both, it returns ReportingDelay.
 * AddDefaultReporting also writes every translation and rule as SQL insert lines to a file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DalleVo.JetAdvice.PrinterMib
{
    /// <summary>
    /// Wraps a delay whose sign carries its meaning: negative means never, zero means now, positive
    /// means report after that long.
    /// </summary>
    public class ReportingResult
    {
        public static readonly TimeSpan Now = TimeSpan.FromMinutes(0);
        /// <summary>
        /// Any negative span reads as Never in When, not just this exact value.
        /// </summary>
        public static readonly TimeSpan Never = TimeSpan.FromMinutes(-1);
        public static readonly TimeSpan DefaultLater = new TimeSpan(0, 10, 0);

        public enum AlertReporting
        {
            Never = 0,
            Now = 1,
            Later = 2
        }

        public ReportingResult(TimeSpan delay)
        {
            Delay = delay;
        }

        /// <summary>
        /// Classifies by comparing against zero. For example, -1 min gives Never, 0 gives Now, and
        /// 10 min gives Later.
        /// </summary>
        public AlertReporting When
        {
            get
            {
                if (delay < Now)
                    return AlertReporting.Never;
                if (delay == Now)
                    return AlertReporting.Now;
                return AlertReporting.Later;
            }
        }

        private TimeSpan delay;
        public TimeSpan Delay
        {
            get { return delay; }
            set { delay = value; }
        }
        /// <summary>
        /// Later delays of up to 120 seconds print in whole seconds and longer ones in whole
        /// minutes, truncated. For example, 90 s gives "90 sec." and 150 s gives "2 min." because
        /// 2.5 minutes is cut to 2.
        /// </summary>
        public override string ToString()
        {
            switch(When)
            {
                case AlertReporting.Now:
                    return "Now";
                case AlertReporting.Never:
                    return "Never";
                case AlertReporting.Later:
                    int sec = (int)(delay.TotalSeconds);
                    if (sec <= 120)
                        return sec.ToString() + " sec.";
                    int min  = (int)(delay.TotalMinutes);
                    return min.ToString() + " min.";
            }
            return "";
        }
    }

    public class AlertFilter
    {
        /// <summary>
        /// Ten minutes, taken from ReportingResult.DefaultLater, so both classes share one default.
        /// </summary>
        public static readonly TimeSpan DefaultReportingDelay = ReportingResult.DefaultLater;

        /// <summary>
        /// Returned by Reporting whenever neither the direct match nor the translated match finds a
        /// rule.
        /// </summary>
        public TimeSpan ReportingDelay { get; set; }

        public AlertFilter()
        {
            ReportingDelay = DefaultReportingDelay;
        }

        /// <summary>
        /// Shared numbering for the operator enums below. Each narrower enum borrows its values
        /// from here, so an operator casts to the same integer in every dumped column.
        /// </summary>
        public enum Op
        {
            Invalid,
            Equal,
            NotEqual,
            Greater,
            GreaterEqual,
            Less,
            LessEqual,
            Between,
            NotBetween,
            Ignore,
            Zero,
            NotZero,
            Empty,
            NotEmpty,
        }

        /// <summary>
        /// ReportingMatch requires OpC == Equal, so a rule carrying any other value here would
        /// never match.
        /// </summary>
        public enum CodeOp
        {
            Equal = Op.Equal,
        }

        /// <summary>
        /// Ignore skips the group test entirely. The other three members compare the alert's group
        /// against the rule's Group.
        /// </summary>
        public enum GroupOp
        {
            Equal = Op.Equal,
            Greater = Op.Greater,
            GreaterEqual = Op.GreaterEqual,
            Ignore = Op.Ignore
        }

        /// <summary>
        /// Zero also matches an alert whose Location is null. NotZero needs a present, nonzero
        /// location.
        /// </summary>
        public enum LocationOp
        {
            Ignore = Op.Ignore,
            Zero = Op.Zero,
            NotZero = Op.NotZero,
        }

        /// <summary>
        /// Empty and NotEmpty go through string.IsNullOrEmpty, so a null description counts as
        /// empty.
        /// </summary>
        public enum DescriptionOp
        {
            Ignore = Op.Ignore,
            Empty = Op.Empty,
            NotEmpty = Op.NotEmpty,
        }

        /// <summary>
        /// Stored on rules and written by Dump. ReportingMatch reads only Delay from the rule it
        /// picks, never this value.
        /// </summary>
        public enum Action
        {
            Unknown,
            Critical,
            Warning,
            Information,
            NoCollect,
            NoShow,
            Error
        }

        public enum Category
        {
            Unknown,
            Supply,
            Media,
            Service
        }

        /// <summary>
        /// One reporting rule: match conditions on code, group, location and description, plus the
        /// delay to apply when the rule wins.
        /// </summary>
        public class AlertReportingSetup
        {
            /// <summary>
            /// New rules start active with Created and Modified equal in UTC. Priority stays 0
            /// unless set.
            /// </summary>
            public AlertReportingSetup()
            {
                Created = DateTime.UtcNow;
                Modified = Created;
                Active = true;
            }

            public PrtAlert.CodeTC Code { get; set; }
            public PrtAlert.GroupTC Group {get; set; }

            public DateTime Created { get; set; }
            public DateTime Modified { get; set; }

            public bool Active { get; set; }

            /// <summary>
            /// ReportingMatch picks the highest value among matching rules. OrderByDescending is a
            /// stable sort, so on a tie the rule added first wins.
            /// </summary>
            public int Priority { get; set; }

            public CodeOp OpC { get; set; }
            public GroupOp OpG { get; set; }
            public LocationOp OpL { get; set; }
            public DescriptionOp OpD { get; set; }

            /// <summary>
            /// Uses ReportingResult's sign convention, so ReportingResult.Never here suppresses the
            /// alert.
            /// </summary>
            public TimeSpan Delay { get; set; }

            public Category Cat { get; set; }
            public Action Act { get; set; }

            public string Comment {get; set; }

            /// <summary>
            /// Builds a readable condition. Code is always printed with ==, and Ignore operators
            /// add nothing. A rule with OpG Equal, OpL Ignore, OpD Ignore and a ten-minute delay
            /// prints as "Code==&lt;code&gt; &amp;&amp; Group == &lt;group&gt; Delay = 10 min.".
            /// </summary>
            public override string ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Code==").Append(Code);
                switch (OpG)
                {
                    case GroupOp.Equal:
                        sb.Append(" && Group == ").Append(Group);
                        break;
                    case GroupOp.GreaterEqual:
                        sb.Append(" && Group >= ").Append(Group);
                        break;
                    case GroupOp.Greater:
                        sb.Append(" && Group > ").Append(Group);
                        break;
                }
                switch(OpL)
                {
                    case LocationOp.NotZero:
                        sb.Append(" && Location != 0");
                        break;
                    case LocationOp.Zero:
                        sb.Append(" && Location == 0");
                        break;
                }
                switch(OpD)
                {
                    case DescriptionOp.Empty:
                        sb.Append(" && Description == ''");
                        break;
                    case DescriptionOp.NotEmpty:
                        sb.Append(" && Description != ''");
                        break;
                }
                sb.Append(" Delay = ").Append((new ReportingResult(Delay)).ToString());
                return sb.ToString();
            }
        }

        /// <summary>
        /// Doubles each single quote so the text fits inside a quoted SQL literal. Null stays null,
        /// and StringBuilder appends nothing for a null string, so the dump writes ''.
        /// </summary>
        private static string SqlText(string s)
        {
            return s == null ? null : s.Replace("'", "''");
        }

        /// <summary>
        /// Emits one insert line per translation and then per rule, in list order. Enums are
        /// written as their integer values and Active as 1 or 0.
        /// </summary>
        private void Dump()
        {
            StringBuilder sb = new StringBuilder();

            foreach(var loc in LocationTranslates)
            {
                sb.Append("insert into agentBase..PrtAlertLocation(ManufactorID,prtAlertLocation,prtAlertLocation2,OpL,Code,[Group],Description)"); 
                sb.Append("Values(").Append(loc.ManufactorID).Append(",").Append(loc.alertLocation).Append(",").Append(loc.alertLocation2).Append(",").Append((int)loc.OpL).Append(",").Append((int)loc.newCode).Append(",").Append((int)loc.newGroup).Append(",").Append("'").Append(SqlText(loc.Description)).Append("'").Append(")").AppendLine();
            }

            foreach(var rep in Reportings)
            {
                sb.Append("insert into agentBase..PrtAlertReport(Code,[Group],Valid,Priority,OpC,OpG,OpL,OpD,[Delay],CategoryID,ActionID,Comment)"); 
                // Delay is written as TotalMinutes, so Never becomes -1 and the default becomes
                // 10. A fractional delay such as 90 s becomes 1.5.
                sb.Append("Values(").Append((int)rep.Code).Append(",").Append((int)rep.Group).Append(",").Append(rep.Active ? 1 : 0).Append(",").Append(rep.Priority).Append(",").Append((int)rep.OpC).Append(",").Append((int)rep.OpG).Append(",").Append((int)rep.OpL).Append(",").Append((int)rep.OpD).Append(",").Append(rep.Delay.TotalMinutes).Append(",").Append((int)rep.Cat).Append(",").Append((int)rep.Act).Append(",").Append("'").Append(SqlText(rep.Comment)).Append("'").Append(")").AppendLine();
            }

            // The dump is a by-product: a machine without the W: drive, or without write access to
            // it, still gets its rules.
            try
            {
                System.IO.File.WriteAllText(@"W:\\DUMP.SQL", sb.ToString());
            }
            catch (System.IO.IOException) { }
            catch (UnauthorizedAccessException) { }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the same IP string is added twice. Lookups in
        /// Reporting need the exact same string.
        /// </summary>
        public void AddDevices(string ip, int DeviceTypeID)
        {
            Devices.Add(ip, new Device() { IP = ip, DeviceTypeID = DeviceTypeID });
        }

        /// <summary>
        /// A repeated DeviceTypeID throws ArgumentException in the same way.
        /// </summary>
        public void AddDeviceType(int DeviceTypeID, int ManufactorID)
        {
            DeviceTypes.Add(DeviceTypeID, new DeviceType() { DeviceTypeID = DeviceTypeID, ManufactorID = ManufactorID });
        }

        /// <summary>
        /// Equal compares the location with alertLocation only. Between accepts alertLocation
        /// through alertLocation2, inclusive at both ends.
        /// </summary>
        public enum TransOp
        {
            Equal = Op.Equal,
            Between = Op.Between,
        }

        /// <summary>
        /// Appends without checks. Reporting takes the first matching entry, so earlier
        /// translations shadow later ones that overlap them.
        /// </summary>
        public void AddLocationTranslate(int ManufactorID, int alertLocation, int alertLocation2, TransOp OpL, PrtAlert.CodeTC newCode, PrtAlert.GroupTC newGroup, string Description)
        {
            LocationTranslates.Add(new LocationTranslate() { ManufactorID = ManufactorID, alertLocation = alertLocation, alertLocation2 = alertLocation2, OpL = OpL, newCode = newCode, newGroup = newGroup, Description = Description });
        }

        /// <summary>
        /// Casts raw integers to the code and group enums without checking that they are defined
        /// members.
        /// </summary>
        private void AddTransRule(int ManufactorID, int Location, int Location2, TransOp OpL, int Code, int Group, string Description)
        {
            AddLocationTranslate(ManufactorID, Location, Location2, OpL, (PrtAlert.CodeTC)Code, (PrtAlert.GroupTC)Group, Description);
        }

        /// <summary>
        /// Every default translation applies to manufacturer 2. Equal rules pass 0 as the unused
        /// second location. Between rules cover inclusive ranges, for example 11000 through 11999.
        /// Calling this again appends duplicates, and the first copies still win.
        /// </summary>
        public void AddDefaultLocationTranslate()
        {
            AddTransRule(2, 10003, 0, TransOp.Equal, 24, 10, "Warming up");
            AddTransRule(2, 10004, 0, TransOp.Equal, 24, 10, "Calibrating");
            AddTransRule(2, 10007, 0, TransOp.Equal, 10000, 5, "*Canceling job");
            AddTransRule(2, 10027, 0, TransOp.Equal, 10000, 5, "*Checking paper path");
            AddTransRule(2, 10031, 0, TransOp.Equal, 22, 5, "Checking printer");
            AddTransRule(2, 10209, 0, TransOp.Equal, 12, 11, "Order Toner");
            AddTransRule(2, 10210, 0, TransOp.Equal, 12, 11, "Order Toner");
            AddTransRule(2, 10211, 0, TransOp.Equal, 12, 11, "Order Toner");
            AddTransRule(2, 10217, 0, TransOp.Equal, 12, 11, "Order Toner");
            AddTransRule(2, 10218, 0, TransOp.Equal, 12, 11, "Order Toner");
            AddTransRule(2, 10309, 0, TransOp.Equal, 13, 11, "Replace Toner");
            AddTransRule(2, 10401, 0, TransOp.Equal, 20, 11, "Genuine HP cartridge installed");
            AddTransRule(2, 11000, 11999, TransOp.Between, 13, 8, "Bg Paper Mount");
            AddTransRule(2, 12000, 12999, TransOp.Between, 9, 8, "Bg Paper Tray Status");
            AddTransRule(2, 30035, 0, TransOp.Equal, 30, 5, "*68.0 STORAGE ERROR SETTINGS CHANGED");
            AddTransRule(2, 35078, 0, TransOp.Equal, 23, 5, "Powersave on");
            AddTransRule(2, 40019, 0, TransOp.Equal, 15, 9, "Bin Full");
            AddTransRule(2, 40021, 0, TransOp.Equal, 3, 5, "CLOSE FRONT OR LEFT DOOR");
            AddTransRule(2, 40050, 0, TransOp.Equal, 30, 5, "50 Service");
            AddTransRule(2, 40051, 0, TransOp.Equal, 30, 5, "51 Error");
            AddTransRule(2, 40052, 0, TransOp.Equal, 30, 5, "52 Error");
            AddTransRule(2, 40053, 0, TransOp.Equal, 30, 5, "53 Error");
            AddTransRule(2, 40054, 0, TransOp.Equal, 30, 5, "54 Error");
            AddTransRule(2, 40055, 0, TransOp.Equal, 30, 5, "55 Error");
            AddTransRule(2, 40056, 0, TransOp.Equal, 30, 5, "56 Error");
            AddTransRule(2, 40057, 0, TransOp.Equal, 30, 5, "57 Service");
            AddTransRule(2, 40058, 0, TransOp.Equal, 30, 5, "58 Service");
            AddTransRule(2, 40059, 0, TransOp.Equal, 30, 5, "59 Error");
            AddTransRule(2, 40060, 0, TransOp.Equal, 30, 5, "60 Service");
            AddTransRule(2, 40061, 0, TransOp.Equal, 30, 5, "61 Service");
            AddTransRule(2, 40062, 0, TransOp.Equal, 30, 5, "62 Service");
            AddTransRule(2, 40063, 0, TransOp.Equal, 30, 5, "63 Service");
            AddTransRule(2, 40064, 0, TransOp.Equal, 30, 5, "64 Service");
            AddTransRule(2, 40065, 0, TransOp.Equal, 30, 5, "65 Service");
            AddTransRule(2, 40067, 0, TransOp.Equal, 30, 5, "67 Service");
            AddTransRule(2, 40068, 0, TransOp.Equal, 30, 5, "69 Service");
            AddTransRule(2, 40069, 0, TransOp.Equal, 30, 5, "70 Error");
            AddTransRule(2, 40070, 0, TransOp.Equal, 30, 5, "71 Error");
            AddTransRule(2, 40071, 0, TransOp.Equal, 30, 5, "72 Service");
            AddTransRule(2, 40079, 0, TransOp.Equal, 22, 5, "Pause");
            AddTransRule(2, 40089, 0, TransOp.Equal, 30, 8, "BAD TRAY 1 CONNECTION");
            AddTransRule(2, 40092, 0, TransOp.Equal, 30, 5, "81 Service");
            AddTransRule(2, 40099, 0, TransOp.Equal, 30, 5, "56.1 Error");
            AddTransRule(2, 40100, 0, TransOp.Equal, 30, 5, "56.2 Error");
            AddTransRule(2, 40309, 0, TransOp.Equal, 13, 11, "REPLACE BLACK CARTRIDGE");
            AddTransRule(2, 40312, 0, TransOp.Equal, 13, 11, "REPLACE YELLOW CARTRIDGE");
            AddTransRule(2, 41200, 0, TransOp.Equal, 809, 8, "LOAD TRAY PAPER");
            AddTransRule(2, 41300, 0, TransOp.Equal, 809, 8, "LOAD TRAY 3 PLAIN A3");
            AddTransRule(2, 43022, 0, TransOp.Equal, 18, 9, "OUTPUT PAPER PATH OPEN");
            AddTransRule(2, 43222, 0, TransOp.Equal, 18, 9, "65.12.99 OUTPUT DEVICE DISCONNECTED");
            AddTransRule(2, 44017, 0, TransOp.Equal, 8, 13, "13.02.00 JAM IN TOP COVER AREA");
        }

        /// <summary>
        /// Returns the stored entry so callers can set Cat, Act or other fields after adding it.
        /// </summary>
        private AlertReportingSetup AddReporting(AlertReportingSetup entry)
        {
            Reportings.Add(entry);
            return entry;
        }

        /// <summary>
        /// Fully specified form. Active and Priority come from the AlertReportingSetup constructor,
        /// so the rule is active with priority 0.
        /// </summary>
        public AlertReportingSetup AddReporting(int code, int group, CodeOp OpC, GroupOp OpG, LocationOp OpL, DescriptionOp OpD, TimeSpan Delay)
        {
            return AddReporting(new AlertReportingSetup() { Code = (PrtAlert.CodeTC)code, Group = (PrtAlert.GroupTC)group, OpC = OpC, OpG = OpG, OpL = OpL, OpD = OpD, Delay = Delay });
        }

        /// <summary>
        /// Fixes the code operator to Equal.
        /// </summary>
        private AlertReportingSetup AddReporting(int code, int group, GroupOp OpG, LocationOp OpL, DescriptionOp OpD, TimeSpan Delay)
        {
            return AddReporting(code, group, CodeOp.Equal, OpG, OpL, OpD, Delay);
        }

        /// <summary>
        /// Also fixes the description operator to Ignore.
        /// </summary>
        private AlertReportingSetup AddReporting(int code, int group, GroupOp OpG, LocationOp OpL, TimeSpan Delay)
        {
            return AddReporting(code, group, CodeOp.Equal, OpG, OpL, DescriptionOp.Ignore, Delay);
        }

        /// <summary>
        /// Also fixes the group operator to Equal, so the alert's group must equal the rule's
        /// group.
        /// </summary>
        private AlertReportingSetup AddReporting(int code, int group, LocationOp OpL, TimeSpan Delay)
        {
            return AddReporting(code, group, CodeOp.Equal, GroupOp.Equal, OpL, DescriptionOp.Ignore, Delay);
        }

        /// <summary>
        /// All defaults have priority 0, so where rules overlap the first one added wins. For
        /// example, code 0, group 3, null location and an empty description match the first rule
        /// and give Never. The same alert with a description fails the first rule's Empty test and
        /// gets ten minutes from the second rule.
        /// </summary>
        public void AddDefaultReporting()
        {
            TimeSpan delay = ReportingResult.DefaultLater;

            // Each pair splits one code by description: empty descriptions are never reported,
            // non-empty ones after the delay.
            AddReporting(0, 0, GroupOp.GreaterEqual, LocationOp.Zero, DescriptionOp.Empty, ReportingResult.Never);

            var f1 = AddReporting(0, 0, GroupOp.GreaterEqual, LocationOp.Zero, DescriptionOp.NotEmpty, delay);
            f1.Cat = Category.Unknown;
            f1.Act = Action.Information;

            AddReporting(1, 0, GroupOp.GreaterEqual, LocationOp.Zero, DescriptionOp.Empty, ReportingResult.Never);
            var f2 = AddReporting(1, 0, GroupOp.GreaterEqual, LocationOp.Zero, DescriptionOp.NotEmpty, delay);
            f2.Cat = Category.Unknown;
            f2.Act = Action.Information;

            // Group 0 with no location gets its own rule, while groups 5 and 6 below match at any
            // location.
            var f3 = AddReporting(3, 0, LocationOp.Zero, delay);
            f3.Cat = Category.Service;
            f3.Act = Action.Unknown;

            var f4 = AddReporting(3, 5, LocationOp.Ignore, delay);
            f4.Cat = Category.Service;
            f4.Act = Action.Warning;

            var f5 = AddReporting(3, 6, LocationOp.Ignore, delay);
            f5.Cat = Category.Service;
            f5.Act = Action.Warning;

            // GroupOp.Ignore makes this rule cover code 8 in every group.
            var f6 = AddReporting(8, 0, GroupOp.Ignore, LocationOp.Ignore, delay);
            f6.Cat = Category.Service;
            f6.Act = Action.Warning;

            var f7 = AddReporting(9, 0, LocationOp.Zero, delay);
            f7.Cat = Category.Service;
            f7.Act = Action.Error;

            var f8 = AddReporting(9, 8, LocationOp.Ignore, delay);
            f8.Cat = Category.Service;
            f8.Act = Action.Error;

            // Rules whose delay is Never suppress the matching alerts entirely instead of leaving
            // them to the fallback delay.
            AddReporting(9, 11, LocationOp.Ignore, ReportingResult.Never);

            var f9 = AddReporting(12, 0, LocationOp.Zero, delay);
            f9.Cat = Category.Media;
            f9.Act = Action.Warning;

            AddReporting(12, 11, LocationOp.Ignore, ReportingResult.Never);

            AddReporting(13, 0, LocationOp.Zero, ReportingResult.Never);
            AddReporting(13, 8, LocationOp.Ignore, ReportingResult.Never);
            AddReporting(13, 11, LocationOp.Ignore, ReportingResult.Never);

            var f10 = AddReporting(15, 9, LocationOp.Ignore, delay);
            f10.Cat = Category.Media;
            f10.Act = Action.Warning;

            var f11 = AddReporting(18, 8, LocationOp.Ignore, delay);
            f11.Cat = Category.Media;
            f11.Act = Action.Warning;

            var f12 = AddReporting(18, 9, LocationOp.Ignore, delay);
            f12.Cat = Category.Media;
            f12.Act = Action.Warning;

            AddReporting(20, 11, LocationOp.Ignore, ReportingResult.Never);
            AddReporting(21, 11, LocationOp.Ignore, ReportingResult.Never);

            AddReporting(22, 0, LocationOp.Zero, ReportingResult.Never);
            AddReporting(22, 5, LocationOp.Ignore, ReportingResult.Never);
            AddReporting(23, 0, LocationOp.Zero, ReportingResult.Never);
            AddReporting(23, 5, LocationOp.Ignore, ReportingResult.Never);
            AddReporting(24, 8, LocationOp.Ignore, ReportingResult.Never);
            AddReporting(24, 10, LocationOp.Ignore, ReportingResult.Never);

            var f13 = AddReporting(30, 5, LocationOp.Ignore, delay);
            f13.Cat = Category.Service;
            f13.Act = Action.Critical;

            var f14 = AddReporting(30, 8, LocationOp.Ignore, delay);
            f14.Cat = Category.Media;
            f14.Act = Action.Critical;

            // These rules leave Cat and Act at their zero values, Unknown.
            AddReporting(808, 8, LocationOp.Ignore, delay);
            AddReporting(809, 0, LocationOp.Zero, delay);
            AddReporting(809, 8, LocationOp.Ignore, delay);
            AddReporting(809, 9, LocationOp.Ignore, delay);
            AddReporting(1003, 13, LocationOp.Ignore, delay);

            // Matches code 10000 in any group and at any location. Translations that map to code
            // 10000, such as locations 10007 and 10027, therefore end up never reported.
            AddReporting(10000, 0, GroupOp.Ignore, LocationOp.Ignore, ReportingResult.Never);

            // Every call to AddDefaultReporting writes the dump file as a side effect; a failed
            // write is passed over.
            Dump();
        }

        /// <summary>
        /// Returns a fresh ReportingResult from the highest-priority active rule whose conditions
        /// all hold, or null when none hold. A null code matches nothing. Group operators other
        /// than Ignore also fail on a null group.
        /// </summary>
        private ReportingResult ReportingMatch(PrtAlert alert, PrtAlert.CodeTC? newCode, PrtAlert.GroupTC? newGroup)
        {
            // && binds tighter than ||, so each "operator == X && test" clause forms one unit
            // inside its || chain.
            AlertReportingSetup setup = Reportings.Where(p => p.Active &&
                p.OpC == CodeOp.Equal && newCode != null && p.Code == newCode.Value && (
                    p.OpG == GroupOp.Ignore || (
                        p.OpG == GroupOp.Equal && newGroup != null && newGroup.Value == p.Group || 
                        p.OpG == GroupOp.Greater && newGroup != null && newGroup.Value > p.Group || 
                        p.OpG == GroupOp.GreaterEqual && newGroup != null && newGroup.Value >= p.Group)) && (
                            p.OpL == LocationOp.Ignore || (
                                p.OpL == LocationOp.Zero && (alert.Location == null || alert.Location.Value == 0) ||
                                p.OpL == LocationOp.NotZero && alert.Location != null && alert.Location.Value != 0)) &&
                    ((p.OpD == DescriptionOp.Ignore) || (p.OpD == DescriptionOp.Empty && string.IsNullOrEmpty(alert.Description)) ||
                        (p.OpD == DescriptionOp.NotEmpty && !string.IsNullOrEmpty(alert.Description))
                )).OrderByDescending(p => p.Priority).FirstOrDefault();
            
            if (setup != null)
                return new ReportingResult(setup.Delay);

            return null;
        }

        /// <summary>
        /// Runs in two stages. For example, a device mapped to manufacturer 2 raises an alert with
        /// location 10007 whose own code and group match no rule. The translation gives code 10000
        /// and group 5, and the second pass matches the code-10000 rule, giving Never.
        /// </summary>
        public ReportingResult Reporting(string ip, PrtAlert alert)
        {
            PrtAlert.CodeTC? newCode = alert.Code;
            PrtAlert.GroupTC? newGroup = alert.Group;
            var res = ReportingMatch(alert, newCode, newGroup);
            if (res != null)
                return res;

            // Without a known IP and device type there is no manufacturer, so no translation is
            // attempted.
            if (Devices.ContainsKey(ip))
            {
                int deviceTypeID = Devices[ip].DeviceTypeID;
                if (DeviceTypes.ContainsKey(deviceTypeID))
                {
                    var manufactorID = DeviceTypes[deviceTypeID].ManufactorID;

                    // Takes the first matching translation in insertion order. An alert without a
                    // location never translates.
                    var locTrans = LocationTranslates.Where(p => p.ManufactorID == manufactorID && alert.Location != null && (p.OpL == TransOp.Equal && p.alertLocation == alert.Location.Value || p.OpL == TransOp.Between && alert.Location.Value >= p.alertLocation && alert.Location.Value <= p.alertLocation2)).FirstOrDefault();

                    if (locTrans != null)
                    {
                        newCode = locTrans.newCode;
                        newGroup = locTrans.newGroup;
                        res = ReportingMatch(alert, newCode, newGroup);
                        if (res != null)
                            return res;
                    }
                }
            }

            // A new object on each call, so the caller may change its Delay freely.
            return new ReportingResult(ReportingDelay);
        }

        /// <summary>
        /// Shortens a Later delay by the alert's age. For example, a 10-minute delay on an alert
        /// created 4 minutes before now leaves 6 minutes. At 15 minutes of age the result is -5,
        /// which is clamped to Now.
        /// </summary>
        public ReportingResult Reporting(string ip, PrtAlert alert, DateTime now)
        {
            var res = Reporting(ip, alert);
            // Now and Never results pass through unchanged.
            if (res.When == ReportingResult.AlertReporting.Later)
            {
                var delay = res.Delay - (now - alert.Created);

                // Clamping is required because a negative delay would read as Never in When,
                // turning an overdue alert into a suppressed one.
                if (delay <= ReportingResult.Now)
                    delay = ReportingResult.Now;

                // Changing this object leaves the rules untouched, since every result returned by
                // Reporting is a fresh instance.
                res.Delay = delay;
            }

            return res;
        }
        /// <summary>
        /// Value stored in Devices. IP repeats the dictionary key.
        /// </summary>
        class Device
        {
            public string IP { get; set; }
            public int DeviceTypeID { get; set; }
        }
        /// <summary>
        /// Links a device type to the manufacturer that selects location translations.
        /// </summary>
        class DeviceType
        {
            public int DeviceTypeID { get; set; }
            public int ManufactorID { get; set; }
        }
        /// <summary>
        /// Maps a manufacturer-specific location to a replacement code and group. alertLocation2 is
        /// read only for Between. Description is used only in the dump.
        /// </summary>
        class LocationTranslate
        {
            public int ManufactorID { get; set; }
            public int alertLocation { get; set; }
            public int alertLocation2 { get; set; }
            public TransOp OpL { get; set; }
            public PrtAlert.CodeTC newCode { get; set; }
            public PrtAlert.GroupTC newGroup { get; set; }
            public string Description { get; set; }
        }

        /// <summary>
        /// Initialised inline so the Add methods work right after construction.
        /// </summary>
        private Dictionary<string, Device> Devices = new Dictionary<string, Device>();
        private Dictionary<int, DeviceType> DeviceTypes = new Dictionary<int, DeviceType>();

        private List<LocationTranslate> LocationTranslates = new List<LocationTranslate>();
        /// <summary>
        /// Insertion order matters: it breaks priority ties in ReportingMatch and sets the row
        /// order in the dump.
        /// </summary>
        private List<AlertReportingSetup> Reportings = new List<AlertReportingSetup>();
        
    }
}

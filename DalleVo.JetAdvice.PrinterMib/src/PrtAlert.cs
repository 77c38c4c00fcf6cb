using System;
using System.Text;

namespace DalleVo.JetAdvice.PrinterMib
{
    /// <summary>
    /// One row of the Printer-MIB alert table (prtAlertTable), filled column by column from the
    /// replies of a walk, plus the reporting state the alert manager keeps for it.
    /// </summary>
    public class PrtAlert
    {
        /// <summary>
        /// PrtAlertCodeTC (RFC 3805). Undefined (0) and NotReported (10000) are not in the MIB:
        /// rules use 0 for "any code", and vendor locations translate to 10000 when they are
        /// never to be reported.
        /// </summary>
        public enum CodeTC
        {
            Undefined = 0,
            Other = 1,
            CoverOpen = 3,
            Jam = 8,
            SubunitMissing = 9,
            SubunitAlmostEmpty = 12,
            SubunitEmpty = 13,
            SubunitFull = 15,
            SubunitOpened = 18,
            SubunitTurnedOn = 20,
            SubunitTurnedOff = 21,
            SubunitOffline = 22,
            SubunitPowerSaver = 23,
            SubunitWarmingUp = 24,
            SubunitUnrecoverableFailure = 30,
            InputMediaSupplyEmpty = 808,
            InputManualInputRequest = 809,
            MarkerFuserTimingFailure = 1003,
            NotReported = 10000
        }

        /// <summary>
        /// PrtAlertGroupTC (RFC 3805); Undefined (0) is not in the MIB.
        /// </summary>
        public enum GroupTC
        {
            Undefined = 0,
            GeneralPrinter = 5,
            Cover = 6,
            Input = 8,
            Output = 9,
            Marker = 10,
            MarkerSupplies = 11,
            MediaPath = 13
        }

        /// <summary>
        /// The ReportingDateTime of an alert that is never to be reported.
        /// </summary>
        public static readonly DateTime ReportingDateTimeNever = DateTime.MaxValue;

        public PrtAlert()
        {
            Created = DateTime.UtcNow;
        }

        public int? Index { get; set; }
        public int? SeverityLevel { get; private set; }
        public int? TrainingLevel { get; private set; }
        public GroupTC? Group { get; private set; }
        public int? GroupIndex { get; private set; }
        public int? Location { get; private set; }
        public CodeTC? Code { get; private set; }
        public string Description { get; private set; }
        public int? Time { get; private set; }

        /// <summary>
        /// In UTC, like the times the alert manager compares with.
        /// </summary>
        public DateTime Created { get; private set; }
        public int Marked { get; set; }
        public DateTime? ReportingDateTime { get; set; }
        public bool HasBeenReported { get; set; }

        /// <summary>
        /// Sets one column of the row: prtAlertID is the prtAlertTable column number (1 Index,
        /// 2 SeverityLevel, 3 TrainingLevel, 4 Group, 5 GroupIndex, 6 Location, 7 Code,
        /// 8 Description, 9 Time). A number that does not parse leaves the column null; other
        /// columns are ignored.
        /// </summary>
        public void SavePropVal(int prtAlertID, string value)
        {
            switch (prtAlertID)
            {
                case 1: Index = ToInt(value); break;
                case 2: SeverityLevel = ToInt(value); break;
                case 3: TrainingLevel = ToInt(value); break;
                case 4: Group = (GroupTC?)ToInt(value); break;
                case 5: GroupIndex = ToInt(value); break;
                case 6: Location = ToInt(value); break;
                case 7: Code = (CodeTC?)ToInt(value); break;
                case 8: Description = value; break;
                case 9: Time = ToInt(value); break;
            }
        }

        private static int? ToInt(string value)
        {
            int i;
            if (int.TryParse(value, out i))
                return i;
            return null;
        }

        /// <summary>
        /// True once the reporting time has come; an alert not yet filtered or filtered as Never
        /// is not due.
        /// </summary>
        public bool ReportNow(DateTime now)
        {
            return ReportingDateTime != null && ReportingDateTime.Value != ReportingDateTimeNever && ReportingDateTime.Value <= now;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Index=").Append(Index);
            sb.Append(" Code=").Append(Code).Append(" Group=").Append(Group);
            sb.Append(" Location=").Append(Location);
            sb.Append(" Severity=").Append(SeverityLevel);
            sb.Append(" Description='").Append(Description).Append("'");
            return sb.ToString();
        }
    }
}

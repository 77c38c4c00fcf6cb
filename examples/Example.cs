using System;
using System.Linq;
using System.Net;
using System.Threading;
using DalleVo.Net;
using DalleVo.Snmp;
using WELTERIX.Definition;
using WELTERIX.JA.HP.LFP.IO;
using WELTERIX.JA.Logger;
using WELTERIX.Tools.Tables.Csv;

// A few lines per library. The SNMP agent and the DesignJet pages are those that
// stubs/start-collector.sh starts (127.0.0.51 and 127.0.0.58).
class Example
{
    static void Main()
    {
        // WELTERIX.Definition: a country's codes
        Console.WriteLine(CountryHelper.GetCountryISO_3166_1_Alpha3(Country_Values.Denmark) + " " +
                          CountryHelper.GetCountryISO_3166_1_ShortName(Country_Values.Denmark));

        // DalleVo.Net: the hosts of a /29 range
        var range = new IpRange("127.0.0.48", 29);
        foreach (Ip ip in range) Console.Write(ip + " ");
        Console.WriteLine("(" + range.Count + " hosts)");

        // WELTERIX.Tools: CSV text (";" by default) to a table by header
        var table = new CsvParseServiceImproved().Parse("IP;Model\n127.0.0.51;\"LaserJet; color\"\n");
        foreach (var cell in table.Rows[0].Cells) Console.WriteLine(cell.Header + " = " + cell.Value);

        // WELTERIX.JA.Logger: one line into the dated folder under the LogFilePath setting
        var log = new FileLogger("/tmp/jetadvice-example", "Example");
        log.LogInformation("example ran");
        FileLoggerWriter.Flush();
        Console.WriteLine("logged under /tmp/jetadvice-example");

        // DalleVo.Snmp: a Get of sysDescr.0 from the printer agent
        using (var session = new Session(1))
        {
            session.Get(IPAddress.Parse("127.0.0.51"), "public", "1.3.6.1.2.1.1.1.0");
            Reply reply = null;
            for (int i = 0; i < 50 && reply == null; i++) { Thread.Sleep(100); reply = session.GetNextReply(); }
            Console.WriteLine(reply == null ? "no SNMP answer" : reply.Oid + " = " + reply.Value);
        }

        // WELTERIX.JA.HP.LFP.IO: the DesignJet's status page
        Console.WriteLine(new OpenAccountingDesignJet("127.0.0.58").OpenStatus());
    }
}

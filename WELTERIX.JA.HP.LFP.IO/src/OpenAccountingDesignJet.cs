namespace WELTERIX.JA.HP.LFP.IO
{
    using System;
    using System.Net.Http;
    using System.Threading;



    public class OpenAccountingDesignJet
    {

        public class ConnectionException : Exception
        {
            public ConnectionException(string url) : base("Connection Exception while trying to get " + url) { }
        }

        public class TimeOutException : Exception
        {
            public TimeOutException(string url) : base("Timeout while trying to get " + url) { }
        }

        public class WakeUpTimeOutException : Exception
        {
            public WakeUpTimeOutException(string ip) : base("Timeout while trying to wakeup " + ip) { }
        }

        public TimeSpan WaitOnUrl = TimeSpan.FromSeconds(20);
        public TimeSpan WaitOnWakeUp = TimeSpan.FromSeconds(60);
        public TimeSpan WaitBetweenWakeUp = TimeSpan.FromSeconds(1);

        private static int ReqNo = 0;

        private string ip;

        public OpenAccountingDesignJet(string ip)
        {
            this.ip = ip;
        }

        private string GetUrl2(string Url)
        {
            using (var client = new HttpClient())
            {

                try
                {
                    var response = client.GetStringAsync(Url);
                    if (response.Wait(WaitOnUrl))
                        return response.Result;
                    throw new TimeOutException(Url);
                }
                catch (TimeOutException)
                {
                    throw;
                }
                catch (Exception)
                {
                    throw new ConnectionException(Url);
                }
            }
        }


        private string GetUrl(string Url)
        {
            HttpClient client = new HttpClient();
            try
            {

                var response = client.GetStringAsync(Url);
                if (response.Wait(WaitOnUrl))
                    return response.Result;
                throw new TimeOutException(Url);
            }
            catch (TimeOutException)
            {
                throw;
            }
            catch (Exception)
            {
                throw new ConnectionException(Url);
            }
            finally
            {
                // Errors from Dispose are swallowed so they cannot replace the returned result or
                // the exception already thrown.
                try { client.Dispose(); }
                catch { }

            }
        }

        private bool IsInSleepMode(string msg)
        {
            // Any response containing "<head>" is treated as the device's HTML sleep page rather
            // than an XML report.
            return msg.Contains("<head>");
        }

        private void WakeUp()
        {
            var Url = "";
            using (var client = new HttpClient())
            {

                try
                {
                    var content = new StringContent("WakeUp=Wake+Up");
                    // Url is set inside the try so that the ConnectionException names the wake-up
                    // address.
                    Url = "http://" + ip + "/wakeup.htm/config";
                    var response = client.PostAsync(Url, content);
                    // The result of Wait is not checked, so a slow wake-up reply does not throw.
                    // The polling loop in the caller decides when to give up.
                    response.Wait(WaitOnUrl);
                }
                catch (Exception)
                {
                    throw new ConnectionException(Url);
                }
            }
        }

        private string GetUrlAndFixSleepMode(string url)
        {
            var result = GetUrl(url);
            if (IsInSleepMode(result))
            {
                WakeUp();
                var now = DateTime.UtcNow;
                // The wake-up request is sent only once; after that the loop only polls. Errors
                // from GetUrl end the loop and propagate.
                while (IsInSleepMode(result))
                {
                    System.Console.WriteLine("Waiting for Device...");
                    var elaps = DateTime.UtcNow - now;
                    // Elapsed time is checked before the pause and the next fetch, so the total
                    // can run past the limit. With the defaults, a check at 59 s passes, then 1 s
                    // of sleep and up to 20 s of fetch follow, so the throw can come after about
                    // 80 s.
                    if (elaps > WaitOnWakeUp)
                    {
                        throw new WakeUpTimeOutException(ip);
                    }
                    Thread.Sleep(WaitBetweenWakeUp);
                    result = GetUrl(url);
                }
            }
            return result;
        }

        /// <summary>
        /// Open Accounting Status Query
        /// Production Status. Returns the HP PageWizard report for the jobs that are printing
        /// or ready to print. The report contains the scalable fields defined in Open_Status.xml; 
        /// these fields are shown in the example output below. Use Job Submission Fields to add or
        /// remove system variables.Queued jobs appear before printing jobs.
        /// </summary>
        /// <returns>XML Response</returns>
        public string OpenStatus()
        {
            return GetUrlAndFixSleepMode("http://" + ip + "/hp/device/webAccess/open_status.xml");
        }

        /// <summary>
        /// Fields are month first, as the device expects, and not zero-padded, so 5 March 2014
        /// becomes "3/5/2014".
        /// </summary>
        static string DateTimeToParameter(DateTime dt) { return String.Format("{0}/{1}/{2}", dt.Month, dt.Day, dt.Year); }

        /// <summary>
        /// Open Accounting Query by Date Range
        /// </summary>
        /// <param name="parm">"?startDate=6/18/2014&endDate=6/20/2014</param>
        public string OpenAccounting(string parm)
        {
            string url = "http://" + ip + "/hp/device/webAccess/open_accounting.xml";
            // ReqNo is static and shared by all instances; it is used only for the console log
            // line.
            ReqNo++;
            System.Console.WriteLine(string.Format("Req: {0} Parm:{1}", ReqNo, parm));
            // parm is appended unchanged, so it must begin with "?".
            url += parm;
            return GetUrlAndFixSleepMode(url);
        }

        /// <summary>
        /// Open Accounting Query by Date Range
        /// </summary>
        public string OpenAccounting(DateTime startDate, DateTime endDate)
        {
            string dateTimeParameters = string.Format("?startDate={0}&endDate={1}", DateTimeToParameter(startDate), DateTimeToParameter(endDate));
            return OpenAccounting(dateTimeParameters);
        }


        /// <summary>
        /// Open Accounting Query
        /// This query returns the HP PageWizard report for the accounting data
        /// recorded by the MFP device. The report contains the scalable fields 
        /// defined in Open_.xml; these fields are listed with example output below. 
        /// Sub-lists within the list of accounted jobs, such as accountingGroups 
        /// and workflowInstances, contain the status for individual processing jobs. 
        /// If the MFP cannot report the processing status of an AccountingGroup, you
        /// will see a 0 in the result element in the AccountingGroup.
        /// See End_of_Accounting_Jobs_Processing_Example_XML.
        /// Use opening newmessage="false" to retrieve additional Webservice queries.
        /// Clearing the logging results in losing the information.
        /// </summary>
        /// <returns>XML Response.</returns>
        public string OpenAccounting()
        {
            string url = "http://" + ip + "/hp/device/webAccess/open_accounting.xml";
            return GetUrlAndFixSleepMode(url);
        }
        /// <summary>
        /// Open Usage Query
        /// The xml output of the program has to be valid for Scalable Fields enlisted in Open-Usage.
        /// </summary>
        public string OpenUsage()
        {
            return GetUrlAndFixSleepMode("http://" + ip + "/hp/device/webAccess/open_usage.xml");
        }
        /// <summary>
        /// Gets Page on the device.
        /// </summary>
        /// <param name="page">Page name</param>
        public string GetPage(string page)
        {
            // page is appended directly after the address, so it must begin with "/".
            return GetUrlAndFixSleepMode("http://" + ip + page);
        }
    }
}

using System;

namespace JetAdvice.Tests.Support
{
    public static class Isolated
    {
        /// <summary>
        /// Mono's System.Web swaps the process's configuration for a web one once a page, request or
        /// response is used, which hides the test App.config from every later test: such tests run here.
        /// </summary>
        public static void InOwnDomain(CrossAppDomainDelegate body)
        {
            var domain = AppDomain.CreateDomain("web", null, AppDomain.CurrentDomain.SetupInformation);
            try { domain.DoCallBack(body); }
            finally { AppDomain.Unload(domain); }
        }
    }
}

/*
 * Checks the web helpers on real ASP.NET objects: CSS class and style views that write straight
 * back into a control's attributes, content-type metadata, and request inspection. Requests with a
 * chosen remote address and headers come from an HttpContext over the minimal Worker. Tests that
 * touch HttpRequest or HttpResponse run through InOwnDomain.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WELTERIX.Tools.Web;
using Xunit;
using static JetAdvice.Tests.Support.Isolated;

namespace JetAdvice.Tests.Tools
{
    public class WebTests
    {
        [Fact]
        public void CssClassOnWebControlAndHtmlControl()
        {
            var label = new Label();
            // The view acts as a set that is written back at once. The duplicate a is ignored,
            // removing it leaves b, and a Label shows the result both as CssClass and in the class
            // attribute.
            var css = label.GetCssClass();
            css.Add("a");
            css.Add("b");
            css.Add("a");
            css.Remove("a");
            Assert.Equal("b", label.CssClass);
            Assert.Equal("b", label.Attributes["class"]);

            var div = new HtmlGenericControl("div");
            div.Attributes["class"] = "x y";
            // An existing class attribute is split on spaces. Removal keeps the order of the rest,
            // and additions go to the end.
            div.GetCssClass().Remove("x");
            div.GetCssClass().Add("z");
            Assert.Equal("y z", div.Attributes["class"]);
        }

        [Fact]
        public void CssStyleAddsReplacesAndRemoves()
        {
            var div = new HtmlGenericControl("div");
            var style = div.GetCssStyle();
            style.Add("color", "red");
            style.Add("width", "1px");
            // Adding an existing property replaces its value in place. Entries are joined with ';'
            // and no spaces.
            style.Add("color", "blue");
            Assert.Equal("color:blue;width:1px", div.Attributes["style"]);
            style.Remove("width");
            Assert.Equal("color:blue", style.Get());

            // An existing style is parsed by trimming around each entry and splitting at the first
            // colon only, so the colon inside the url survives.
            div.Attributes["style"] = "background: url(http://127.0.0.1/a.png); color:red";
            style.Add("color", "blue");
            Assert.Equal("background:url(http://127.0.0.1/a.png);color:blue", style.Get());
        }

        [Fact]
        public void ContentTypesFollowTheMetadata() => InOwnDomain(ContentTypesFollowTheMetadataBody);

        static void ContentTypesFollowTheMetadataBody()
        {
            Assert.Equal("application/vnd.ms-excel", ContentType_Values.XLS.ToHttpContentTypeString());
            Assert.True(ContentType_Values.PDF.IsBinary());
            Assert.False(ContentType_Values.PDF.IsText());
            Assert.True(ContentType_Values.JSON.IsText());
            // The two enums must have the same member names in the same order.
            Assert.Equal(Enum.GetNames(typeof(WELTERIX.Definition.OutputFormat_Values)), Enum.GetNames(typeof(ContentType_Values)));

            // A value outside the enum maps to its number as text and counts as text.
            var undefined = (ContentType_Values)99;
            Assert.Equal("99", undefined.ToHttpContentTypeString());
            Assert.True(undefined.IsText());

            var response = new HttpResponse(new StringWriter());
            response.SetHeader(ContentType_Values.CSV);
            Assert.Equal("text/csv", response.ContentType);
        }

        [Fact]
        public void AjaxRequestFromQueryOrHeader() => InOwnDomain(AjaxRequestFromQueryOrHeaderBody);

        static void AjaxRequestFromQueryOrHeaderBody()
        {
            // The flag is found in the query string or, through Request, in a header.
            Assert.True(new HttpRequest("", "http://127.0.0.1/a.aspx", "X-Requested-With=XMLHttpRequest").IsAjaxRequest());
            Assert.False(new HttpRequest("", "http://127.0.0.1/a.aspx", "").IsAjaxRequest());
            Assert.True(Request("127.0.0.5", "X-Requested-With", "XMLHttpRequest").IsAjaxRequest());
            Assert.Throws<ArgumentNullException>(() => ((HttpRequest)null).IsAjaxRequest());
        }

        [Fact]
        public void ClientIpIsTheRemoteAddressNotTheForwardedFor() => InOwnDomain(ClientIpIsTheRemoteAddressNotTheForwardedForBody);

        static void ClientIpIsTheRemoteAddressNotTheForwardedForBody()
        {
            // The forwarded header is ignored; only the connection's remote address counts.
            Assert.Equal("127.0.0.5", Request("127.0.0.5", "X-Forwarded-For", " 127.0.0.9 , 127.0.0.8").ClientIPString());
            Assert.Equal(System.Net.IPAddress.Parse("127.0.0.5"), Request("127.0.0.5").ClientIPAddress());
        }

        static HttpRequest Request(string remote, params string[] header) =>
            new HttpContext(new Worker(remote, header)).Request;

        class Worker : HttpWorkerRequest
        {
            readonly string remote;
            readonly string[][] headers;

            public Worker(string remote, string[] header)
            {
                this.remote = remote;
                // The header parameters form one name/value pair; passing none gives no unknown
                // headers.
                headers = header.Length == 0 ? new string[0][] : new[] { header };
            }

            public override string GetRemoteAddress() => remote;
            public override string[][] GetUnknownRequestHeaders() => headers;
            public override string GetUriPath() => "/a.aspx";
            public override string GetFilePath() => "/a.aspx";
            public override string GetQueryString() => "";
            public override string GetRawUrl() => "/a.aspx";
            public override string GetHttpVerbName() => "GET";
            public override string GetHttpVersion() => "HTTP/1.1";
            public override int GetRemotePort() => 4000;
            public override string GetLocalAddress() => "127.0.0.1";
            public override int GetLocalPort() => 80;
            /// <summary>
            /// The response methods do nothing, so nothing is ever written out.
            /// </summary>
            public override void SendStatus(int statusCode, string statusDescription) { }
            public override void SendKnownResponseHeader(int index, string value) { }
            public override void SendUnknownResponseHeader(string name, string value) { }
            public override void SendResponseFromMemory(byte[] data, int length) { }
            public override void SendResponseFromFile(string filename, long offset, long length) { }
            public override void SendResponseFromFile(IntPtr handle, long offset, long length) { }
            public override void FlushResponse(bool finalFlush) { }
            public override void EndOfRequest() { }
        }
    }
}

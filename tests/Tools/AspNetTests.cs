/*
 * Checks two helpers. The profile codec stores properties as a names string of
 * Name:Kind:start:length: entries over one concatenated values string. The GridView extension
 * finds a row index by data key.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using WELTERIX.Tools.AspNet;
using Xunit;
using static JetAdvice.Tests.Support.Isolated;

namespace JetAdvice.Tests.Tools
{
    public class AspNetTests
    {
        [Fact]
        public void ProfileStringsRoundTrip()
        {
            var profile = new AspNetProfile();
            profile.SetProperty(AspNetProfile.FullName, "Ann");
            profile.SetProperty(new ProfileNameValue { Name = AspNetProfile.Phone, Value = "Bo" });
            profile.GetValues(out var names, out var values);
            // FullName:S:0:3 points at Ann at offset 0, and Phone:S:3:2 points at Bo right after
            // it.
            Assert.Equal("FullName:S:0:3:Phone:S:3:2:", names);
            Assert.Equal("AnnBo", values);

            var read = new AspNetProfile();
            read.SetValues(names, values);
            Assert.Equal("Ann", read.GetProperty(AspNetProfile.FullName));
            Assert.Equal("Bo", read.GetProperty(AspNetProfile.Phone));
        }

        [Fact]
        public void ProfileKeepsBinaryRejectsUnknownKindAndNullRemoves()
        {
            var profile = new AspNetProfile();
            // The binary entry Pic stays in the names string untouched, even though its offsets
            // run past the four-character values. It is still hidden from both GetNames and
            // GetProperty.
            profile.SetValues("Pic:B:5:10:Name:S:0:3:Gone:S:3:1:", "AnnX");
            Assert.Equal(new[] { "Name", "Gone" }, profile.GetNames());
            Assert.Null(profile.GetProperty("Pic"));

            // A null value removes the property; no offsets shift here because Gone was the last
            // entry.
            profile.SetProperty(new ProfileNameValue { Name = "Gone", Value = null });
            profile.GetValues(out var names, out var values);
            Assert.Equal("Pic:B:5:10:Name:S:0:3:", names);
            Assert.Equal("Ann", values);

            var e = Assert.Throws<Exception>(() => profile.SetValues("Name:Q:0:1:", "A"));
            Assert.Equal("Unknown Kind Q", e.Message);
        }

        public class Item
        {
            public int Id { get; set; }
        }

        [Fact]
        public void GridViewRowIsFoundByDataKey() => InOwnDomain(GridViewRowIsFoundByDataKeyBody);

        static void GridViewRowIsFoundByDataKeyBody()
        {
            var gv = new GridView { DataKeyNames = new[] { "Id" } };
            gv.DataSource = new List<Item> { new Item { Id = 3 }, new Item { Id = 7 } };
            gv.DataBind();

            // Data-key matching works across types: the string 3 finds Id 3, a boxed 7 finds Id 7,
            // and a missing key gives -1.
            Assert.Equal(1, gv.FindIndexByDataKey(7));
            Assert.Equal(0, gv.FindIndexByDataKey("3"));
            Assert.Equal(-1, gv.FindIndexByDataKey(5));
            Assert.Equal(1, gv.FindIndexByDataKey((object)7));
        }
    }
}

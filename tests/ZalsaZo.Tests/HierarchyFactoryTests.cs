/*
 * Runs HierarchyFactory's insert, read and update calls against a freshly cleared VIPStore and
 * checks the stored HierarchyHeader and Hierarchy rows. InsertDepartments creates header DEPT with
 * item FIN from lower-case input and returns the stored header id, which later steps use for items
 * and updates. Codes are expected to be stored upper-cased. Header and Item find rows by code with
 * SingleOrDefault, giving null when a code is absent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VIP.Base.BaseCsla;
using Xunit;
using ZalsaZo.DalmeNia.Factories;
using ZalsaZo.DalmeNia.Models.Custom;

namespace ZalsaZo.Tests
{
    public class HierarchyFactoryTests
    {
        public HierarchyFactoryTests()
        {
            VIPStore.Clear();
        }

        private static VIPRow Header(string code) => VIPStore.Rows("HierarchyHeader", r => VIPStore.AreEqual(r.Value("Code"), code)).SingleOrDefault();
        private static VIPRow Item(string code) => VIPStore.Rows("Hierarchy", r => VIPStore.AreEqual(r.Value("HierarchyCode"), code)).SingleOrDefault();

        /// <summary>Header DEPT with its first item FIN, made as a new user would.</summary>
        private static async Task<int> InsertDepartments(HierarchyFactory factory)
        {
            var result = await factory.insertHierarchyHeader(new HierarchyHeaderAndItemModel
            {
                HierarchyHeaderCode = "dept", ShortDescription = "Departments", HierarchyCode = "fin", HierarchyName = "Finance", CostCentre = true
            });
            // Asserting here makes each dependent test fail at the setup step if the insert itself
            // breaks.
            Assert.True(result.Success, result.Message);
            // The header was sent as lower-case dept but is looked up as DEPT, so this step also
            // checks that the code was upper-cased on save.
            return (int)Header("DEPT").Value("HierarchyHeaderID");
        }

        [Fact]
        public async Task InsertHierarchyHeader_StoresTheHeaderWithItsFirstItem()
        {
            int headerID = await InsertDepartments(new HierarchyFactory());

            // The short description sent is expected in LongDescription, and both the header and
            // its item start with status A.
            Assert.Equal("Departments", Header("DEPT").Value("LongDescription"));
            Assert.Equal("A", Header("DEPT").Value("Status"));
            var fin = Item("FIN");
            Assert.Equal(headerID, fin.Value("HierarchyHeaderID"));
            Assert.Equal("Finance", fin.Value("HierarchyName"));
            // CostCentre true in the model is expected to show up as CanLink true on the item.
            Assert.Equal(true, fin.Value("CanLink"));
            Assert.Equal("A", fin.Value("Status"));
        }

        [Theory]
        [InlineData("DEPT", "FIN2", "Short", "Hierarchy Header Item exist")]
        [InlineData("NEW", null, "Short", "Invalid HierarchyHeaderCode/ID - (data sent)")]
        [InlineData("NEW HDR", "X", "Short", "Invalid HierarchyHeaderCode: NEW HDR")]
        [InlineData("NEW", "X", null, "Please provide short description")]
        public async Task InsertHierarchyHeader_RefusesTakenCodesAndMissingFields(string headerCode, string itemCode, string shortDescription, string expected)
        {
            // Each row is tried after DEPT exists: DEPT itself, a new header with no item code, a
            // header code with a space, and a missing short description. Each must be refused,
            // leaving only the one DEPT header stored.
            var factory = new HierarchyFactory();
            await InsertDepartments(factory);

            var result = await factory.insertHierarchyHeader(new HierarchyHeaderAndItemModel
            {
                HierarchyHeaderCode = headerCode, HierarchyCode = itemCode, ShortDescription = shortDescription, HierarchyName = "Name"
            });

            Assert.False(result.Success);
            Assert.Equal(expected, result.Message);
            Assert.Single(VIPStore.Rows("HierarchyHeader"));
        }

        [Fact]
        public async Task InsertHierarchyItem_AddsItemsUnderTheHeader_AndReportsEach()
        {
            var factory = new HierarchyFactory();
            int headerID = await InsertDepartments(factory);

            // Three items are sent: hr is new, FIN already exists under the header, and IT has no
            // name. One failure makes the whole result unsuccessful, while the list still reports
            // each item.
            var result = await factory.insertHierarchyItem("{\"HierarchyHeaderCode\":\"DEPT\",\"HierarchyHeaderItems\":[" +
                "{\"HierarchyCode\":\"hr\",\"HierarchyName\":\"Human resources\"},{\"HierarchyCode\":\"FIN\",\"HierarchyName\":\"Finance again\"},{\"HierarchyCode\":\"IT\"}]}");

            Assert.False(result.Success);
            Assert.Equal("Some are Invalid or Already Exist", result.Message);
            // Messages echo each code as sent, so hr stays lower-case here while its stored row is
            // found as HR.
            Assert.Equal(new[] { "hr Created", "FIN already exist", "IT Invalid Hierarchy Name" }, (List<string>)result.Data);
            Assert.Equal(headerID, Item("HR").Value("HierarchyHeaderID"));
            // Only FIN and the new HR are stored; the duplicate and the nameless item add nothing.
            Assert.Equal(2, VIPStore.Rows("Hierarchy").Count);
        }

        [Fact]
        public async Task GetHierarchyHeaderAndItems_ReturnsAllOrOneHeaderWithItsItems()
        {
            var factory = new HierarchyFactory();
            int headerID = await InsertDepartments(factory);
            // Items can name their header by id instead of by code, and this call uses the id.
            await factory.insertHierarchyItem("{\"HierarchyHeaderId\":" + headerID + ",\"HierarchyHeaderItems\":[{\"HierarchyCode\":\"HR\",\"HierarchyName\":\"Human resources\"}]}");

            // A null filter returns every header; with one header stored, that is a single entry.
            var all = await factory.GetHierarchyHeaderAndItems(null);
            var one = await factory.GetHierarchyHeaderAndItems(new HierarchyHeaderAndItemModel { HierarchyHeaderCode = "DEPT" });
            var unknown = await factory.GetHierarchyHeaderAndItems(new HierarchyHeaderAndItemModel { HierarchyHeaderId = 99 });

            Assert.Single((System.Collections.IList)all.Data);
            var header = Assert.Single((List<HierarchyHeaderAPI>)one.Data);
            Assert.Equal("DEPT", header.hierarchyHeaderCode);
            // Item codes are sorted before comparing, so their order is not part of what is
            // checked.
            Assert.Equal(new[] { "FIN", "HR" }, header.HierarchyItems.Select(i => i.HierarchyCode).OrderBy(c => c));
            Assert.False(unknown.Success);
            Assert.Equal("Invalid HierarchyHeaderId : 99", unknown.Message);
        }

        [Fact]
        public async Task UpdateHierarchyHeaderAndItem_SaveChangedCodes_AndRefuseUnchangedOnes()
        {
            var factory = new HierarchyFactory();
            int headerID = await InsertDepartments(factory);
            int finID = (int)Item("FIN").Value("HierarchyID");

            // The header code divs is expected to be stored as DIVS.
            var header = await factory.updateHierarchyHeader(new HierarchyHeaderAPI { HierarchyHeaderId = headerID, hierarchyHeaderCode = "divs", ShortDescription = "Divisions" });
            var item = await factory.updateHierarchyHeaderItem(new HierarchyHeaderAndItemModel { HierarchyId = finID, HierarchyCode = "fina", HierarchyName = "Finance and admin", itemstatus = "I" });
            // Sending the same code and description again gives "No changes detected" and a failed
            // result, while changing only the description afterwards succeeds.
            var unchanged = await factory.updateHierarchyHeader(new HierarchyHeaderAPI { HierarchyHeaderId = headerID, hierarchyHeaderCode = "DIVS", ShortDescription = "Divisions" });

            Assert.True(header.Success, header.Message);
            Assert.Equal("Divisions", Header("DIVS").Value("ShortDescription"));
            Assert.True(item.Success, item.Message);
            Assert.Equal("Finance and admin", Item("FINA").Value("HierarchyName"));
            Assert.Equal("I", Item("FINA").Value("Status"));
            Assert.False(unchanged.Success);
            Assert.Equal("No changes detected", unchanged.Message);
            var described = await factory.updateHierarchyHeader(new HierarchyHeaderAPI { HierarchyHeaderId = headerID, hierarchyHeaderCode = "DIVS", ShortDescription = "Divisions and units" });
            Assert.True(described.Success, described.Message);
            Assert.Equal("Divisions and units", Header("DIVS").Value("ShortDescription"));
        }
    }
}

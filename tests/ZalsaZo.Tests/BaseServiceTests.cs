/*
 * Tests BaseService's SaveItem and SaveList against the rows in VIPStore. Grade, GradeList and
 * GradeModel play a host's business object, list and Web API model. Each test starts from an empty
 * store with no rules, seeds rows through Stored, sends models to the service, and then checks
 * both the returned result models and the stored Grade rows. RecordingService overrides the
 * service's hooks to record the order in which they run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Csla.Validation;
using VIP.Base.BaseCsla;
using VIP.Base.Localizer;
using VIP.BaseInterfaces.BaseBO.Base;
using Xunit;
using ZalsaZo.DalmeNia.Models;
using ZalsaZo.WebAPI.Base;

namespace ZalsaZo.Tests
{
    /// <summary>A host's business object and list, as a host's service saves them through BaseService.</summary>
    public class Grade : VIPBusinessBase<Grade>
    {
        public int GradeID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
        public string Description { get => Get<string>(); set => Set(value); }
    }

    public class GradeList : VIPBusinessListBase<GradeList, Grade>
    {
    }

    /// <summary>The Web API model of a Grade.</summary>
    public class GradeModel : IActionableBaseModel
    {
        public int GradeID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string Action { get; set; }
        public bool IgnoreWarnings { get; set; }

        public string GetKeyName() => nameof(GradeID);
        public object GetKeyVal() => GradeID;
        public bool HandleProperty(string propertyName, IActionableBaseModel model, IVIPBusinessCommon businessObject) => false;
    }

    /// <summary>A Grade model that names no key, so its GradeID property gives the key.</summary>
    public class UnnamedKeyGradeModel : GradeModel, IActionableBaseModel
    {
        /// <summary>
        /// Listing IActionableBaseModel again on this class re-implements the interface, so calls
        /// through it reach this hiding GetKeyName and get null. Without that, the base
        /// GradeModel's method would still answer with "GradeID".
        /// </summary>
        public new string GetKeyName() => null;
    }

    public class BaseServiceTests
    {
        private readonly BaseService _service = new BaseService();

        /// <summary>
        /// xUnit builds a new instance for each test, so clearing the store and the rules here
        /// isolates every test, including rules added by the Theory cases.
        /// </summary>
        public BaseServiceTests()
        {
            VIPStore.Clear();
            VIPBusinessCommon.ClearRulesAndAccess();
        }

        /// <summary>
        /// Saves a new Grade and returns the ID the save gives it. The defaults G1 and "Grade one"
        /// are the values the update tests compare against.
        /// </summary>
        private static int Stored(string code = "G1", string description = "Grade one")
        {
            var grade = Grade.New();
            grade.Code = code;
            grade.Description = description;
            return grade.Save().GradeID;
        }

        /// <summary>
        /// The delete test asserts that this gives null once the row is gone.
        /// </summary>
        private static Grade Row(int id) => Grade.Fetch(id);

        [Fact]
        public async Task SaveItem_CreatesTheObjectWhenNoneHasTheKey_AndUpdatesItWhenOneHas()
        {
            var created = await _service.SaveItem<Grade>(new GradeModel { Code = "G1", Description = "Grade one" });
            // For a created item, Data holds the saved Grade itself, so its new ID can key the
            // update that follows.
            int id = ((Grade)created.Data).GradeID;

            var updated = await _service.SaveItem<Grade>(new GradeModel { GradeID = id, Code = "G1", Description = "Senior" });

            Assert.True(created.Success);
            Assert.True(updated.Success);
            // Only one row exists after both calls, which shows that the second call updated the
            // first row rather than adding another.
            Assert.Single(VIPStore.Rows("Grade"));
            Assert.Equal("Senior", Row(id).Description);
        }

        [Fact]
        public async Task SaveItem_UpdatesThroughTheKeyPropertyOfAModelThatNamesNoKey()
        {
            int id = Stored();

            var updated = await _service.SaveItem<Grade>(new UnnamedKeyGradeModel { GradeID = id, Code = "G1", Description = "Senior" });

            Assert.True(updated.Success);
            Assert.Single(VIPStore.Rows("Grade"));
            Assert.Equal("Senior", Row(id).Description);
        }

        /// <summary>
        /// Warnings stop the save only when neither the caller nor the model ignores them. In every
        /// case Success stays true and the warning is still reported.
        /// </summary>
        [Theory]
        [InlineData(false, false, false)]
        [InlineData(true, false, true)]
        [InlineData(false, true, true)]
        public async Task SaveItem_WarningsStopTheSaveUnlessCallerOrModelIgnoresThem(bool callerIgnores, bool modelIgnores, bool saved)
        {
            // The rule fires when its predicate is true: "A very long description" has 23
            // characters, which is more than 10.
            VIPBusinessCommon.AddRule<Grade>("Description", RuleSeverity.Warning, "Description is long.", g => g.Description.Length > 10);
            var model = new GradeModel { Code = "G1", Description = "A very long description", IgnoreWarnings = modelIgnores };

            var result = await _service.SaveItem<Grade>(model, callerIgnores);

            Assert.True(result.Success);
            Assert.Equal("Description is long.", result.BusinessRules.Single().WarningRulesCollection.Single().Message);
            Assert.Equal(saved, VIPStore.Rows("Grade").Any());
            // When the save is stopped, Data is the very model that was sent, not a Grade.
            if (!saved) Assert.Same(model, result.Data);
        }

        [Fact]
        public async Task SaveItem_AnErrorRuleFailsTheSave()
        {
            // The model sets no Code, so g.Code is null and the error rule fires.
            VIPBusinessCommon.AddRule<Grade>("Code", RuleSeverity.Error, "Code is required.", g => string.IsNullOrEmpty(g.Code));

            var result = await _service.SaveItem<Grade>(new GradeModel { Description = "No code" });

            // An error, unlike a warning, makes Success false and leaves no row. The rule comes
            // back grouped under its property name.
            Assert.False(result.Success);
            var rules = result.BusinessRules.Single();
            Assert.Equal("Code", rules.PropertyName);
            Assert.Equal("Code is required.", rules.ErrorRulesCollection.Single().Message);
            Assert.Empty(VIPStore.Rows("Grade"));
        }

        [Fact]
        public async Task SaveItem_DeleteRemovesTheObjectAndReturnsNoData()
        {
            int id = Stored();

            var result = await _service.SaveItem<Grade>(new GradeModel { GradeID = id, Action = BaseService.ACTION_DELETE });

            Assert.True(result.Success);
            // A delete returns no data, and Row then finds no row.
            Assert.Null(result.Data);
            Assert.Null(Row(id));
        }

        [Fact]
        public async Task SaveItem_LeavesAnExistingObjectUntouchedWhenUpdatesAreNotWanted()
        {
            int id = Stored();

            // With updateIfExists false, an existing key gives a successful result carrying the
            // prevented-update message, and the stored row keeps its old description.
            var result = await _service.SaveItem<Grade>(new GradeModel { GradeID = id, Description = "Changed" }, updateIfExists: false);

            Assert.True(result.Success);
            Assert.Equal(VIPResLocalizer.Web.Common.UpdatesHaveBeenPrevented, result.Message);
            Assert.Equal("Grade one", Row(id).Description);
        }

        /// <summary>
        /// Each override records its name and passes the object on unchanged, so the save proceeds
        /// as in the base service.
        /// </summary>
        private class RecordingService : BaseService
        {
            public readonly List<string> Calls = new List<string>();

            public override IVIPBusinessCommon OnCustomFetchObjectFromDB<K>(IActionableBaseModel saveItem, ResultModel resultModel, IVIPBusinessCommon bc, ref bool cancelled)
            {
                Calls.Add("fetch");
                return bc;
            }

            public override IVIPBusinessCommon OnCustomFetchedObjectFromDB<K>(IActionableBaseModel saveItem, ResultModel resultModel, IVIPBusinessCommon bc)
            {
                Calls.Add("fetched");
                return bc;
            }

            protected override void OnBeforeSaveItem<K>(IActionableBaseModel saveItem, K bc) => Calls.Add("before save");

            public override Task OnCustomAfterSave<K>(IActionableBaseModel saveItem, K bc, ResultModel resultModel, bool ignoreWarnings)
            {
                Calls.Add("after save");
                return Task.CompletedTask;
            }

            protected override void BeforeSaveList(List<IActionableBaseModel> saveList) => Calls.Add("before list");

            protected override void AfterSaveList(List<IActionableBaseModel> saveModelList, VIP.Base.BaseBO.Common.IVIPBusinessCommonList listSaved) => Calls.Add("after list");
        }

        [Fact]
        public async Task TheHooksRunInTheirOrder()
        {
            var service = new RecordingService();

            await service.SaveItem<Grade>(new GradeModel { Code = "G1" });
            await service.SaveList<GradeList>(new List<IActionableBaseModel> { new GradeModel { Code = "G2" } });

            // The item hooks run once, in order, for SaveItem only. SaveList fires just its two
            // list hooks and none of the per-item ones.
            Assert.Equal(new[] { "fetch", "fetched", "before save", "after save", "before list", "after list" }, service.Calls);
        }

        [Fact]
        public async Task SaveList_UpdatesAddsAndDeletesByKey_AndReturnsTheSavedKeys()
        {
            int kept = Stored("G1", "Grade one");
            int removed = Stored("G2", "Grade two");

            // The four models cover an update, a delete of an existing row, an add with no key,
            // and a delete of ID 999, which has no row.
            var results = await _service.SaveList<GradeList>(new List<IActionableBaseModel>
            {
                new GradeModel { GradeID = kept, Code = "G1", Description = "Senior" },
                new GradeModel { GradeID = removed, Action = BaseService.ACTION_DELETE },
                new GradeModel { Code = "G3", Description = "Grade three" },
                new GradeModel { GradeID = 999, Action = BaseService.ACTION_DELETE },
            });

            Assert.All(results, r => Assert.True(r.Success));
            var added = VIPStore.Rows("Grade").Single(r => (string)r["Code"] == "G3");
            // Only the two saved models produce results, and their Data is the key rather than the
            // object: kept first, then G3's new ID. Neither delete adds an entry.
            Assert.Equal(new object[] { kept, added["GradeID"] }, results.Select(r => (object)r.Data));
            Assert.Equal("Senior", Row(kept).Description);
            Assert.DoesNotContain(VIPStore.Rows("Grade"), r => (string)r["Code"] == "G2");
            // The kept row plus the added G3 row make 2.
            Assert.Equal(2, VIPStore.Rows("Grade").Count());   // deleting a key that has no row adds none
        }

        [Fact]
        public async Task SaveList_SavesAValidListWhenWarningsAreIgnored()
        {
            int kept = Stored();

            // No rules are registered in this test, so the flag has nothing to override. Both
            // models save: one update and one add.
            var results = await _service.SaveList<GradeList>(new List<IActionableBaseModel>
            {
                new GradeModel { GradeID = kept, Code = "G1", Description = "Senior" },
                new GradeModel { Code = "G2" },
            }, ignoreWarnings: true);

            Assert.Equal(2, results.Count(r => r.Success));
            Assert.Equal("Senior", Row(kept).Description);
            Assert.Equal(2, VIPStore.Rows("Grade").Count());
        }

        [Fact]
        public async Task SaveList_TakesTheBusinessObjectTypeAsWellAsItsList()
        {
            int kept = Stored();

            // Passing the item type Grade instead of GradeList gives the same outcome as the
            // list-typed call above it.
            var results = await _service.SaveList<Grade>(new List<IActionableBaseModel>
            {
                new GradeModel { GradeID = kept, Code = "G1", Description = "Senior" },
                new GradeModel { Code = "G2" },
            });

            Assert.Equal(2, results.Count(r => r.Success));
            Assert.Equal("Senior", Row(kept).Description);
            Assert.Equal(2, VIPStore.Rows("Grade").Count());
        }
    }
}

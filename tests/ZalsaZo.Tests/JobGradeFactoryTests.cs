/*
 * Exercises JobGradeFactory's insert, get and update calls against VIPStore. Each test starts from
 * an emptied store and inserts its own grades. It then reads rows back through the Grade helper,
 * which is also how it learns the generated JobGradeID values.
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
    public class JobGradeFactoryTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so clearing here gives every test an empty
        /// store and keeps row counts such as the 2 below exact.
        /// </summary>
        public JobGradeFactoryTests()
        {
            VIPStore.Clear();
        }

        /// <summary>
        /// Matches the Code column through VIPStore.AreEqual and returns null when no row has that
        /// code, which the last update test relies on; SingleOrDefault throws if two rows share a
        /// code.
        /// </summary>
        private static VIPRow Grade(string code) => VIPStore.Rows("JobGrade", r => VIPStore.AreEqual(r.Value("Code"), code)).SingleOrDefault();

        [Fact]
        public async Task InsertJobGrade_StoresEachValidGrade_AndReportsTheRest()
        {
            var factory = new JobGradeFactory();

            // Five grades are traced here. g1 is stored upper-cased as G1 with Status defaulting
            // to A, and G2 has its status upper-cased to I. G 3 is refused for the space in its
            // code, G4 for lacking a short description, and the last G1 because g1 already took
            // that code.
            var result = await factory.insertJobGrade("{\"JobGrades\":[" +
                "{\"Code\":\"g1\",\"ShortDescription\":\"Grade 1\",\"LongDescription\":\"Grade one\"}," +
                "{\"Code\":\"G2\",\"ShortDescription\":\"Grade 2\",\"LongDescription\":\"Grade two\",\"Status\":\"i\"}," +
                "{\"Code\":\"G 3\",\"ShortDescription\":\"Grade 3\",\"LongDescription\":\"Grade three\"}," +
                "{\"Code\":\"G4\",\"LongDescription\":\"Grade four\"}," +
                "{\"Code\":\"G1\",\"ShortDescription\":\"Again\",\"LongDescription\":\"Again\"}]}");

            // The call as a whole succeeds even though three grades were refused; the refusals
            // come back in input order as messages in Data.
            Assert.True(result.Success);
            Assert.Equal(new[] { "G 3 Invalid Job Code", "G4 Invalid Short Description", "G1 already exist" }, (List<string>)result.Data);
            Assert.Equal("A", Grade("G1").Value("Status"));
            Assert.Equal("Grade one", Grade("G1").Value("LongDescription"));
            Assert.Equal("I", Grade("G2").Value("Status"));
            Assert.Equal(2, VIPStore.Rows("JobGrade").Count);
            // Truncated JSON makes the whole call fail instead of yielding per-grade messages.
            Assert.False((await factory.insertJobGrade("{\"JobGrades\":[")).Success);
        }

        [Fact]
        public async Task GetJobGrade_ReturnsAll_ById_OrByCode()
        {
            var factory = new JobGradeFactory();
            await factory.insertJobGrade("{\"JobGrades\":[{\"Code\":\"G1\",\"ShortDescription\":\"Grade 1\",\"LongDescription\":\"Grade one\"},{\"Code\":\"G2\",\"ShortDescription\":\"Grade 2\",\"LongDescription\":\"Grade two\"}]}");
            int g2 = (int)Grade("G2").Value("JobGradeID");

            var all = await factory.GetJobGrade(null);
            // A lookup by id yields a single JobGradeAPIModel, while a lookup by code yields a
            // collection whose first item is read below.
            var byId = await factory.GetJobGrade(new JobGradeAPIModel { JobGradeId = g2 });
            var byCode = await factory.GetJobGrade(new JobGradeAPIModel { Code = "G1" });
            var unknown = await factory.GetJobGrade(new JobGradeAPIModel { JobGradeId = 99 });

            Assert.Equal(2, ((System.Collections.IList)all.Data).Count);
            Assert.Equal("Grade two", ((JobGradeAPIModel)byId.Data).LongDescription);
            Assert.Equal("G1", (string)Newtonsoft.Json.Linq.JArray.FromObject((object)byCode.Data)[0]["Code"]);
            Assert.False(unknown.Success);
            Assert.Equal("Invalid JobGradeId", unknown.Message);
        }

        [Fact]
        public async Task UpdateJobGrade_ChangesOnlyTheFieldsSent_AndRefusesATakenCode()
        {
            var factory = new JobGradeFactory();
            await factory.insertJobGrade("{\"JobGrades\":[{\"Code\":\"G1\",\"ShortDescription\":\"Grade 1\",\"LongDescription\":\"Grade one\"},{\"Code\":\"G2\",\"ShortDescription\":\"Grade 2\",\"LongDescription\":\"Grade two\"}]}");
            int g1 = (int)Grade("G1").Value("JobGradeID");

            // Only Code and LongDescription are sent; the lower-case code is stored as G1X and
            // ShortDescription keeps Grade 1.
            var updated = await factory.updateJobGrade(new JobGradeAPIModel { JobGradeId = g1, Code = "g1x", LongDescription = "Grade one, revised" });
            // Runs after the rename, so the id now points at G1X while G2 belongs to the other row
            // and is refused.
            var taken = await factory.updateJobGrade(new JobGradeAPIModel { JobGradeId = g1, Code = "G2" });
            // An unknown id is refused and no G9 row is created.
            var unknown = await factory.updateJobGrade(new JobGradeAPIModel { JobGradeId = 99, Code = "G9" });

            Assert.True(updated.Success, updated.Message);
            Assert.Equal("Grade 1", Grade("G1X").Value("ShortDescription"));
            Assert.Equal("Grade one, revised", Grade("G1X").Value("LongDescription"));
            Assert.False(taken.Success);
            Assert.Equal("Job grade code exist G2", taken.Message);
            Assert.Equal("Invalid JobGradeId", unknown.Message);
            Assert.Null(Grade("G9"));
        }
    }
}

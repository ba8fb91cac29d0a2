using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VIP.Base.BaseCsla;
using Xunit;
using ZalsaZo.DalmeNia.Factories;
using ZalsaZo.DalmeNia.Models.Custom;

namespace ZalsaZo.Tests
{
    public class JobTitleFactoryTests
    {
        public JobTitleFactoryTests()
        {
            VIPStore.Clear();
        }

        [Fact]
        public async Task CreateJobTitle_StoresBothTitles_AndGetJobTitlesReturnsThem()
        {
            var factory = new JobTitleFactory();

            var results = await factory.createJobTitle(
                "{\"JobTitleList\":[{\"Code\":\"DEV\",\"ShortDescription\":\"Developer\",\"LongDescription\":\"Software developer\"}," +
                "{\"Code\":\"QA\",\"ShortDescription\":\"Tester\",\"LongDescription\":\"Quality assurance\",\"Status\":\"I\"}]}");

            Assert.Equal(2, results.Count);
            Assert.All(results, r => Assert.True(r.Success, r.Message));

            var all = await factory.getJobTitles("");
            var titles = Assert.IsType<List<JobTitleAPIModel>>(all.Data);
            Assert.True(all.Success);
            Assert.Equal(new[] { "DEV", "QA" }, titles.Select(t => t.Code).OrderBy(c => c).ToArray());
            var qa = titles.Single(t => t.Code == "QA");
            Assert.Equal("Tester", qa.ShortDescription);
            Assert.Equal("I", qa.Status);
            Assert.Equal("A", titles.Single(t => t.Code == "DEV").Status);
            Assert.NotEqual(qa.JobTitleTypeID, titles.Single(t => t.Code == "DEV").JobTitleTypeID);
        }
    }
}

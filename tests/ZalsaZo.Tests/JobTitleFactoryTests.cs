/*
 * Checks JobTitleFactory's create, lookup and update calls on VIPStore, each taking a JSON string.
 * Create and update return one result per listed title. getJobTitles supplies the store-assigned
 * JobTitleTypeID that the update test needs.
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

            // QA sends Status I, while DEV sends none and is expected back as A; the two rows also
            // get distinct JobTitleTypeID values.
            var results = await factory.createJobTitle(
                "{\"JobTitleList\":[{\"Code\":\"DEV\",\"ShortDescription\":\"Developer\",\"LongDescription\":\"Software developer\"}," +
                "{\"Code\":\"QA\",\"ShortDescription\":\"Tester\",\"LongDescription\":\"Quality assurance\",\"Status\":\"I\"}]}");

            Assert.Equal(2, results.Count);
            Assert.All(results, r => Assert.True(r.Success, r.Message));

            // An empty filter returns every title as a List of JobTitleAPIModel, while a filter
            // with Code or JobTitleTypeID returns one model.
            var all = await factory.getJobTitles("");
            List<JobTitleAPIModel> titles = Assert.IsType<List<JobTitleAPIModel>>((object)all.Data);
            Assert.True(all.Success);
            Assert.Equal(new[] { "DEV", "QA" }, titles.Select(t => t.Code).OrderBy(c => c).ToArray());
            var qa = titles.Single(t => t.Code == "QA");
            Assert.Equal("Tester", qa.ShortDescription);
            Assert.Equal("I", qa.Status);
            Assert.Equal("A", titles.Single(t => t.Code == "DEV").Status);
            Assert.NotEqual(qa.JobTitleTypeID, titles.Single(t => t.Code == "DEV").JobTitleTypeID);
        }

        [Fact]
        public async Task CreateJobTitle_RefusesATakenCode_AndGetJobTitlesFindsByCodeOrId()
        {
            var factory = new JobTitleFactory();
            await factory.createJobTitle("{\"JobTitleList\":[{\"Code\":\"DEV\",\"ShortDescription\":\"Developer\"}]}");

            // A second title with an existing code is refused and nothing is added, leaving one
            // JobTitleType row.
            var again = await factory.createJobTitle("{\"JobTitleList\":[{\"Code\":\"DEV\",\"ShortDescription\":\"Other\"}]}");
            var byCode = await factory.getJobTitles("{\"Code\":\"DEV\"}");
            // Builds the id filter from the id the code lookup returned, since the store assigns
            // it.
            var byId = await factory.getJobTitles("{\"JobTitleTypeID\":" + ((JobTitleAPIModel)byCode.Data).JobTitleTypeID + "}");
            // An unknown code still gives a result, with null Data and a not-found message.
            var unknown = await factory.getJobTitles("{\"Code\":\"OPS\"}");

            Assert.False(Assert.Single(again).Success);
            Assert.Equal("Job Title Code 'DEV' already exist", again[0].Message);
            Assert.Single(VIPStore.Rows("JobTitleType"));
            Assert.Equal("Developer", ((JobTitleAPIModel)byId.Data).ShortDescription);
            Assert.Null(unknown.Data);
            Assert.Equal("JobTitle code 'OPS' not found!", unknown.Message);
        }

        [Fact]
        public async Task UpdateJobTitle_SavesTheTitleOfTheId_AndRefusesOneWithoutId()
        {
            var factory = new JobTitleFactory();
            await factory.createJobTitle("{\"JobTitleList\":[{\"Code\":\"DEV\",\"ShortDescription\":\"Developer\",\"Status\":\"I\"}]}");
            int id = ((JobTitleAPIModel)(await factory.getJobTitles("{\"Code\":\"DEV\"}")).Data).JobTitleTypeID;

            // The first item carries the id and is saved. The second has only a code, so it is
            // refused with its own message while the first still goes through.
            var results = await factory.updateJobTitle("{\"JobTitleList\":[{\"JobTitleTypeID\":" + id + ",\"Code\":\"DEV\",\"ShortDescription\":\"Engineer\"},{\"Code\":\"QA\"}]}");

            Assert.Equal(2, results.Count);
            Assert.True(results[0].Success, results[0].Message);
            Assert.False(results[1].Success);
            Assert.Equal("Please specify Job Title Id to be updated!", results[1].Message);
            var stored = ((JobTitleAPIModel)(await factory.getJobTitles("{\"Code\":\"DEV\"}")).Data);
            Assert.Equal("Engineer", stored.ShortDescription);
            Assert.Equal("A", stored.Status);
        }
    }
}

/*
 * Exercises the position maintenance factory's get and update calls against an HREntity position
 * and its lookup rows seeded in VIPStore. AddPosition seeds position P01 (HREntityID 1), which
 * reports to P00 (ID 2), along with two companies, two job grades and the code tables. Tests can
 * then name lookups by code in JSON and check the IDs the factory writes back. Get tests read the
 * returned PositionMaintenanceModel; update tests check both the stored rows and the model
 * returned after saving.
 */
using System.Linq;
using VIP.Base.BaseCsla;
using VIP.Base.Localizer;
using Xunit;
using ZalsaZo.DalmeNia.Factories;
using ZalsaZo.DalmeNia.Models;

namespace ZalsaZo.Tests
{
    public class PositionMaintenanceFactoryTests
    {
        /// <summary>
        /// xUnit makes a new instance per test, so the store and VIPBusinessCommon's rules and
        /// access are reset before every test and each one starts from the same state.
        /// </summary>
        public PositionMaintenanceFactoryTests()
        {
            VIPStore.Clear();
            VIPBusinessCommon.ClearRulesAndAccess();
        }

        /// <summary>A vacant position P01 (status <paramref name="positionStatus"/>) in company C01, with the lookups it uses.</summary>
        private static void AddPosition(string positionStatus = "VT")
        {
            // Position P01 carries the IDs of company 1, company rule 1, job grade 1 and
            // reports-to position 2. The get test expects these shown as the codes C01, R01, G1
            // and P00.
            VIPStore.Add("HREntity", new { HREntityID = 1, Code = "P01", ShortDescription = "Clerk", LongDescription = "Payroll clerk", PositionStatus = positionStatus, Status = "A", CompanyID = 1, CompanyRuleID = 1, JobGradeID = 1, ReportsToHREntityID = 2 });
            // P00 only needs a code and a description, because it serves as the reports-to target.
            VIPStore.Add("HREntity", new { HREntityID = 2, Code = "P00", ShortDescription = "Manager", PositionStatus = "FL" });
            VIPStore.Add("Company", new { CompanyID = 1, CompanyCode = "C01" });
            // A second company and a second job grade let the update test move the position to C02
            // and G2 (ID 2 each).
            VIPStore.Add("Company", new { CompanyID = 2, CompanyCode = "C02" });
            VIPStore.Add("CompanyRule", new { CompanyRuleID = 1, CompanyID = 1, CompanyRuleCode = "R01" });
            VIPStore.Add("JobGrade", new { JobGradeID = 1, Code = "G1" });
            VIPStore.Add("JobGrade", new { JobGradeID = 2, Code = "G2" });
            VIPStore.Add("CompetencyArea", new { CompetencyAreaID = 1, Code = "CA1" });
            VIPStore.Add("KeyPerformanceArea", new { KeyPerformanceAreaID = 1, Code = "KA1" });
            VIPStore.Add("OccupationalCategoryType", new { OccupationalCategoryTypeID = 1, Code = "OC1", ShortDescription = "Clerical" });
            // The equity row ties position 1 to occupational category OC1. One test empties this
            // table to get a position without equity data.
            VIPStore.Add("HREntityEquityInformation", new { HREntityEquityInformationID = 1, HREntityID = 1, OccupationalCategoryTypeID = 1, Gender = "F" });
        }

        /// <summary>
        /// A plain cast: it throws InvalidCastException if Data holds another type and gives null
        /// if Data is null.
        /// </summary>
        private static PositionMaintenanceModel Data(VIP.BaseInterfaces.WebAPI.Base.IResultModel result) => (PositionMaintenanceModel)result.Data;

        [Fact]
        public async System.Threading.Tasks.Task GetPositionMaintenance_ReturnsHeaderOtherInformationEquityAndSections()
        {
            // Seeds one row for each section (competency, reports-to, items issued, succession)
            // and expects the get call to turn each foreign key into its code or description.
            AddPosition();
            VIPStore.Add("HREntityCompetencyRel", new { HREntityCompetencyRelID = 1, HREntityID = 1, CompetencyAreaID = 1, CompetencyWeightPerc = 40 });
            VIPStore.Add("HREntityReportsToRel", new { HREntityReportsToRelID = 1, HREntityID = 1, ReportsToHREntityID = 2, Relationship = "S", Priority = 1 });
            VIPStore.Add("ItemsIssued", new { ItemsIssuedID = 1, Code = "LAPTOP" });
            VIPStore.Add("HREntityItemsIssuedRel", new { HREntityItemsIssuedRelID = 1, HREntityID = 1, ItemsIssuedID = 1, Quantity = 1 });
            // Employee 5 has status 1 with code A and description Active. The test expects the
            // successor's status as code and description joined by a hyphen, "A-Active".
            VIPStore.Add("EmployeeStatus", new { EmployeeStatusID = 1, Code = "A", ShortDescription = "Active" });
            VIPStore.Add("Employee", new { EmployeeID = 5, EmployeeStatusID = 1 });
            VIPStore.Add("HREntitySuccessionCareerPlan", new { SuccessionCareerPlanID = 1, HREntityID = 1, EmployeeID = 5, Rank = 1 });

            // The position is named by code alone, under the camel-case key positionCode.
            var result = await new PositionMaintenanceFactory().GetPositionMaintenance("{\"positionCode\":\"P01\"}");

            Assert.True(result.Success, result.Message);
            var data = Data(result);
            Assert.Equal(1, data.HeaderDetails.HREntityId);
            Assert.Equal("Clerk", data.HeaderDetails.ShortDescription);
            Assert.Equal("P00", data.HeaderDetails.ReportsToPosition);
            Assert.Equal("C01", data.OtherInformation.Company);
            Assert.Equal("R01", data.OtherInformation.CompanyRule);
            Assert.Equal("G1", data.OtherInformation.JobGrade);
            Assert.Equal("OC1", data.EquityInformation.OccupationalCategory);
            Assert.Equal("F", data.EquityInformation.Gender);
            var competency = Assert.Single(data.Competency);
            Assert.Equal("CA1", competency.CompetencyArea);
            Assert.Equal(40, competency.CompetencyWeightPerc);
            var reportsTo = Assert.Single(data.ReportsTo);
            Assert.Equal("P00", reportsTo.ReportsToPosition);
            // The stored Relationship "S" is expected back as the localized Subordinate display
            // text.
            Assert.Equal(VIPResLocalizer.Job.HREntityReportsToRel.Subordinate, reportsTo.RelationshipDisplayMember);
            Assert.Equal("LAPTOP", Assert.Single(data.ItemsIssued).DescriptionOfItem);   // an item without a type
            Assert.Equal("A-Active", Assert.Single(data.Succession).EmployeeStatus);     // a successor without a target date
        }

        [Fact]
        public async System.Threading.Tasks.Task GetPositionMaintenance_ReturnsAPositionWithoutEquityInformation()
        {
            AddPosition();
            // With the equity table empty the call must still succeed. EquityInformation must be
            // an object with null fields, because reading OccupationalCategory from a null section
            // would throw.
            VIPStore.Table("HREntityEquityInformation").Clear();

            var result = await new PositionMaintenanceFactory().GetPositionMaintenance("{\"positionCode\":\"P01\"}");

            Assert.True(result.Success, result.Message);
            Assert.Null(Data(result).EquityInformation.OccupationalCategory);
        }

        /// <summary>
        /// Three refusals, each with null Data: no code or ID, ID 2 together with the code of
        /// position 1, and a code that matches no position. Messages are compared exactly,
        /// including the double space in the last one.
        /// </summary>
        [Theory]
        [InlineData("{\"companyRuleID\":1}", "PositionCode and/or HREntityID is required")]
        [InlineData("{\"hrEntityID\":2,\"positionCode\":\"P01\"}", "PositionCode and HREntityID is in conflict")]
        [InlineData("{\"positionCode\":\"P99\"}", "Could not resolve PositionCode/HREntityID  Code (Data sent)")]
        public async System.Threading.Tasks.Task GetPositionMaintenance_RefusesMissingConflictingOrUnknownIdentifiers(string json, string message)
        {
            AddPosition();

            var result = await new PositionMaintenanceFactory().GetPositionMaintenance(json);

            Assert.False(result.Success);
            Assert.Equal(message, result.Message);
            Assert.Null(result.Data);
        }

        [Fact]
        public async System.Threading.Tasks.Task UpdatePositionMaintenance_SavesHeaderOtherInformationAndRelationRows()
        {
            AddPosition();
            // The update names the position by hrEntityID and sends lookups by code. The test
            // expects C02 and G2 stored as ID 2 each, and new competency and key performance rows
            // tied to position 1.
            const string json = @"{
                ""hrEntityID"": 1,
                ""headerDetails"": { ""code"": ""P01"", ""shortDescription"": ""Senior clerk"", ""longDescription"": ""Senior payroll clerk"", ""positionStatus"": ""FL"", ""status"": ""A"" },
                ""otherInformation"": { ""company"": ""C02"", ""jobGrade"": ""G2"" },
                ""competency"": [ { ""competencyArea"": ""CA1"", ""competencyWeightPerc"": 60 } ],
                ""keyPerformance"": [ { ""keyPerformanceArea"": ""KA1"", ""evidence"": ""Audit log"", ""target"": ""Ten files a day"" } ]
            }";

            var result = await new PositionMaintenanceFactory().UpdatePositionMaintenance(json);

            // The failure text lists the property names of the business rules, so a refused update
            // shows which fields broke a rule.
            Assert.True(result.Success, string.Join("; ", result.BusinessRules.Select(r => r.PropertyName)));
            var position = VIPStore.Rows("HREntity", r => VIPStore.AreEqual(r.Value("HREntityID"), 1)).Single();
            Assert.Equal("Senior clerk", position.Value("ShortDescription"));
            Assert.Equal("FL", position.Value("PositionStatus"));
            Assert.True(VIPStore.AreEqual(2, position.Value("CompanyID")));
            Assert.True(VIPStore.AreEqual(2, position.Value("JobGradeID")));
            var competency = VIPStore.Rows("HREntityCompetencyRel").Single();
            Assert.True(VIPStore.AreEqual(1, competency.Value("HREntityID")));
            Assert.True(VIPStore.AreEqual(60, competency.Value("CompetencyWeightPerc")));
            var keyPerformance = VIPStore.Rows("HREntityKeyPerformanceRel").Single();
            Assert.Equal("Audit log", keyPerformance.Value("Evidence"));
            Assert.Equal("Ten files a day", keyPerformance.Value("Target"));
            // The returned model must already show the saved values, with the job grade given back
            // as its code G2.
            var data = Data(result);
            Assert.Equal("Senior clerk", data.HeaderDetails.ShortDescription);
            Assert.Equal("FL", data.HeaderDetails.PositionStatus);
            Assert.Equal("G2", data.OtherInformation.JobGrade);
            Assert.Equal(60, Assert.Single(data.Competency).CompetencyWeightPerc);
        }

        /// <summary>
        /// Rating types are given by code in otherInformation and stored as IDs in two separate
        /// columns, so RT1 and RT2 must not swap. The returned model names the key performance type
        /// by its code again.
        /// </summary>
        [Fact]
        public async System.Threading.Tasks.Task UpdatePositionMaintenance_StoresCompetencyAndKeyPerformanceRatingTypesEach()
        {
            AddPosition();
            VIPStore.Add("RatingType", new { RatingTypeID = 1, Code = "RT1" });
            VIPStore.Add("RatingType", new { RatingTypeID = 2, Code = "RT2" });

            var result = await new PositionMaintenanceFactory().UpdatePositionMaintenance(
                "{\"hrEntityID\":1,\"headerDetails\":{\"code\":\"P01\"},\"otherInformation\":{\"competencyRatingType\":\"RT1\",\"keyPerformanceRatingType\":\"RT2\"}}");

            Assert.True(result.Success, result.Message);
            var position = VIPStore.Rows("HREntity", r => VIPStore.AreEqual(r.Value("HREntityID"), 1)).Single();
            Assert.True(VIPStore.AreEqual(1, position.Value("CompetencyRatingTypeID")));
            Assert.True(VIPStore.AreEqual(2, position.Value("KeyPerformanceRatingTypeID")));
            Assert.Equal("RT2", Data(result).OtherInformation.KeyPerformanceRatingType);
        }

        [Fact]
        public async System.Threading.Tasks.Task UpdatePositionMaintenance_StoresTheJobTemplateGivenByCode()
        {
            AddPosition();
            // The job template is another HREntity row (T01, ID 3) given by code in the header.
            // The update is expected to store its ID as HREntityTemplateID and return it as
            // JobTemplateID.
            VIPStore.Add("HREntity", new { HREntityID = 3, Code = "T01", ShortDescription = "Clerk template" });

            var result = await new PositionMaintenanceFactory().UpdatePositionMaintenance(
                "{\"hrEntityID\":1,\"headerDetails\":{\"code\":\"P01\",\"jobTemplate\":\"T01\"}}");

            Assert.True(result.Success, result.Message);
            var position = VIPStore.Rows("HREntity", r => VIPStore.AreEqual(r.Value("HREntityID"), 1)).Single();
            Assert.True(VIPStore.AreEqual(3, position.Value("HREntityTemplateID")));
            Assert.Equal(3, Data(result).HeaderDetails.JobTemplateID);
        }

        /// <summary>
        /// Each case sends one section row with a relationship ID the store does not hold: 0 and 9
        /// for qualifications, 9 for hierarchy information. The update must fail with at least one
        /// error rule.
        /// </summary>
        [Theory]
        [InlineData("qualifications", "hrEntityQualificationRelationshipID", 0)]
        [InlineData("qualifications", "hrEntityQualificationRelationshipID", 9)]
        [InlineData("hierarchyInformation", "hrEntityHierarchyRelationshipID", 9)]
        public async System.Threading.Tasks.Task UpdatePositionMaintenance_RefusesAnUnknownRelationshipID(string section, string idName, int id)
        {
            AddPosition();
            // Hierarchy H1 is seeded so the hierarchy code in the row resolves, leaving the
            // unknown relationship ID as the only reason for refusal.
            VIPStore.Add("Hierarchy", new { HierarchyID = 1, HierarchyCode = "H1", HierarchyHeaderID = 1 });
            VIPStore.Add("HierarchyHeader", new { HierarchyHeaderID = 1, Code = "HH1" });

            // The same row with points and hierarchy is sent for both sections; only the ID key
            // named by idName differs per section.
            var result = await new PositionMaintenanceFactory().UpdatePositionMaintenance(
                "{\"hrEntityID\":1,\"headerDetails\":{\"code\":\"P01\"},\"" + section + "\":[{\"" + idName + "\":" + id + ",\"points\":1,\"hierarchy\":\"H1\"}]}");

            Assert.False(result.Success);
            Assert.Contains(result.BusinessRules, r => r.ErrorRulesCollection.Any());
        }

        [Fact]
        public async System.Threading.Tasks.Task UpdatePositionMaintenance_RefusesPositionWhoseStatusDoesNotAllowIt()
        {
            // With position status FI the update must fail with exactly one business rule, on
            // PositionStatus, and the stored short description must keep its old value, Clerk.
            AddPosition(positionStatus: "FI");

            var result = await new PositionMaintenanceFactory().UpdatePositionMaintenance(
                "{\"hrEntityID\":1,\"headerDetails\":{\"code\":\"P01\",\"shortDescription\":\"Senior clerk\"}}");

            Assert.False(result.Success);
            var rule = Assert.Single(result.BusinessRules);
            Assert.Equal("PositionStatus", rule.PropertyName);
            Assert.Equal("Clerk", VIPStore.Rows("HREntity", r => VIPStore.AreEqual(r.Value("HREntityID"), 1)).Single().Value("ShortDescription"));
        }
    }
}

/*
 * Groups every section of a position record into one object. There are three single-object
 * sections (header details, other information, equity information). There are fifteen list
 * sections, covering hierarchy, competencies, key performance, qualifications, memberships,
 * experience, training, prior learning, skills, tasks, items issued, remuneration, reporting lines
 * and succession. The constructor fills all eighteen with empty instances, so a newly built model
 * can be read or appended to without null checks.
 */
using ZalsaZo.DalmeNia.Models.Custom;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalsaZo.DalmeNia.Models
{
    public class PositionMaintenanceModel
    {
        /// <summary>
        /// HeaderDetails and OtherInformation are single objects per position, while most sections
        /// that follow are lists holding any number of rows.
        /// </summary>
        public PositionMaintenanceHeaderDetails HeaderDetails { get; set; }
        public PositionMaintenanceOtherInformation OtherInformation { get; set; }

        public List<PositionMaintenanceHierarchyInformation> HierarchyInformation { get; set; }
        public List<PositionMaintenanceCompetency> Competency { get; set; }
        public List<PositionMaintenanceKeyPerformance> KeyPerformance { get; set; }
        public List<PositionMaintenanceQualifications> Qualifications { get; set; }
        public List<PositionMaintenanceAffiliationsMemberships> AffiliationsAndMemberships { get; set; }
        public List<PositionMaintenanceExperience> Experience { get; set; }
        public List<PositionMaintenanceTraining> Training { get; set; }
        public List<PositionMaintenancePriorLearning> PriorLearning { get; set; }
        public List<PositionMantainanceSkills> Skills { get; set; }
        public List<PositionMantainanceTask> Task { get; set; }
        public List<PositionMantainanceItemsIssued> ItemsIssued { get; set; }
        public PositionMantainanceEquityInformation EquityInformation { get; set; }
        public List<PositionMantainanceSkillsInformation> SkillsInformation { get; set; }
        public List<PositionMantainanceRemunerationComponent> RemunerationComponent { get; set; }
        public List<PositionMantainanceReportsTo> ReportsTo { get; set; }
        public List<PositionMantainanceSuccession> Succession { get; set; }
        /// <summary>
        /// Creating every section here means a caller that fills only some sections still gets
        /// empty lists and blank objects for the rest, not nulls. Because the setters are public,
        /// any section can still be replaced later, including with null.
        /// </summary>
        public PositionMaintenanceModel()
        {
            HeaderDetails = new PositionMaintenanceHeaderDetails();
            OtherInformation = new PositionMaintenanceOtherInformation();
            HierarchyInformation = new List<PositionMaintenanceHierarchyInformation>();
            Competency = new List<PositionMaintenanceCompetency>();
            KeyPerformance = new List<PositionMaintenanceKeyPerformance>();
            Qualifications = new List<PositionMaintenanceQualifications>();
            AffiliationsAndMemberships = new List<PositionMaintenanceAffiliationsMemberships>();
            Experience = new List<PositionMaintenanceExperience>();
            Training = new List<PositionMaintenanceTraining>();
            PriorLearning = new List<PositionMaintenancePriorLearning>();
            Skills = new List<PositionMantainanceSkills>();
            Task = new List<PositionMantainanceTask>();
            ItemsIssued = new List<PositionMantainanceItemsIssued>();
            EquityInformation = new PositionMantainanceEquityInformation();
            SkillsInformation = new List<PositionMantainanceSkillsInformation>();
            RemunerationComponent = new List<PositionMantainanceRemunerationComponent>();
            ReportsTo = new List<PositionMantainanceReportsTo>();
            Succession = new List<PositionMantainanceSuccession>();
        }

    }
}

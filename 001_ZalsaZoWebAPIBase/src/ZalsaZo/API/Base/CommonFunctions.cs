using System.Linq;
using System.Threading.Tasks;
using VIP.Base.BaseCsla;
using VIP.Base.Localizer;
using ZalsaZo.API.Base.Models;
using ZalsaZo.API.Workflow;

namespace ZalsaZo.API.Base
{
    /// <summary>
    /// Workflow access checks. A process's steps are its StepApprover rows (StepApproverID, ProcessID,
    /// SubmitterGenEntityID, ApproverGenEntityID, NominatedApproverGenEntityID); its applicant comes from
    /// oGetEntityInfoFromProcess.
    /// </summary>
    public static class CommonFunctions
    {
        private const string StepApproverTable = "StepApprover";

        /// <summary>
        /// The entity may see a process when it is the applicant, or the submitter, approver or nominated
        /// approver of one of its steps.
        /// </summary>
        public static async Task<CheckSecurityResultModelBase> IsEntityAllowedForThisProcess(int processID, int entityID)
        {
            var result = new CheckSecurityResultModelBase { ProcessID = processID };
            var applicants = await oGetEntityInfoFromProcessList.GetoGetEntityInfoFromProcessListAsync(new iGetEntityInfoFromProcess(processID));
            var steps = VIPStore.Rows(StepApproverTable, r => VIPStore.AreEqual(r.Value("ProcessID"), processID))
                .Select(FillStep).ToList();
            if (!applicants.Any() && !steps.Any())
            {
                return Refuse(result, string.Format(VIPResLocalizer.Web.Common.UnableToFindTheProcessInformationForThis, processID));
            }

            if (applicants.Any(a => a.ApplicantGenEntityID == entityID) || steps.Any(s => TakesPart(s, entityID)))
            {
                return Allow(result);
            }
            return Refuse(result, string.Format(VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct, "process " + processID));
        }

        /// <summary>
        /// Loads the step and fills in its process, submitter, approver and nominated approver. The entity may
        /// act on the step when it is one of them.
        /// </summary>
        public static Task<CheckSecurityResultModelBase> IsEntityAllowedForThisStepApprover(int stepApproverID, int entityID)
        {
            var step = VIPStore.Rows(StepApproverTable, r => VIPStore.AreEqual(r.Value("StepApproverID"), stepApproverID))
                .Select(FillStep).FirstOrDefault();
            if (step == null)
            {
                return Task.FromResult(Refuse(new CheckSecurityResultModelBase(), string.Format(VIPResLocalizer.Web.Common.UnableToFindTheProcessInformationForThis, stepApproverID)));
            }

            if (TakesPart(step, entityID))
            {
                return Task.FromResult(Allow(step));
            }
            return Task.FromResult(Refuse(step, string.Format(VIPResLocalizer.Web.Common.SecurityPreventedYouFromExecutingThisAct, "step " + stepApproverID)));
        }

        private static CheckSecurityResultModelBase FillStep(VIPRow row) => DataAccess.Fill<CheckSecurityResultModelBase>(row);

        private static bool TakesPart(CheckSecurityResultModelBase step, int entityID) =>
            step.SubmitterGenEntityID == entityID || step.ApproverGenEntityID == entityID || step.NominatedApproverGenEntityID == entityID;

        private static CheckSecurityResultModelBase Allow(CheckSecurityResultModelBase result)
        {
            result.Result = true;
            result.ErrorContent = string.Empty;
            return result;
        }

        private static CheckSecurityResultModelBase Refuse(CheckSecurityResultModelBase result, string errorContent)
        {
            result.Result = false;
            result.ErrorContent = errorContent;
            return result;
        }
    }
}

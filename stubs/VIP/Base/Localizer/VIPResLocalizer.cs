// Stand-in for the ERP framework's resource texts (VIP.Base.Localizer.VIPResLocalizer): each text is plain
// English made from the member's name, with a place for each value its callers format into it.
namespace VIP.Base.Localizer
{
    public static class VIPResLocalizer
    {
        public static class Batch
        {
            public static class BatchInstanceField
            {
                public static string InsufficientFieldAccessRights => "Insufficient field access rights.";
            }
        }
        public static class GenEntity
        {
            public static string GenEntitySameEmployeeCode => "Gen entity same employee code.";
            public static string GenEntitySimilarID => "Gen entity similar id.";
        }
        public static class Job
        {
            public static class HREntityReportsToRel
            {
                public static string Assistant => "Assistant.";
                public static string Subordinate => "Subordinate.";
            }
        }
        public static class Web
        {
            public static class Common
            {
                public static string APIKeyDoesNotHaveAccess => "Api key does not have access.";
                public static string ApproverEntityIDIsNotTheSameAsTheImperso => "Approver entity id is not the same as the imperso.";
                public static string CannotCancelThisLeaveTransactionAsItHasA => "Cannot cancel this leave transaction as it has a.";
                public static string CannotCreateTheUser => "Cannot create the user.";
                public static string CannotSuccessfullyLocateTheEmployeesLeav => "Cannot successfully locate the employees leav.";
                public static string EmployeeIDIsInvalid => "Employee id is invalid.";
                public static string EmptySaveList => "Empty save list.";
                public static string EntityIDNotFound => "Entity id not found.";
                public static string NotAuthenticated => "Not authenticated.";
                public static string SecurityPreventedYouFromAccessingTheModu => "Security prevented you from accessing the modu.";
                public static string SecurityPreventedYouFromExecutingThisAct => "Security prevented you from executing this act: {0}.";
                public static string ThePasswordCannotBeChangedDueToSecurity => "The password cannot be changed due to security.";
                public static string ToBuildUpACreateUserYouNeedAEntityID => "To build up a create user you need a entity id.";
                public static string ToBuildUpAPasswordChangeYouNeedAVIPUserI => "To build up a password change you need avip user i.";
                public static string ToBuildUpAProcessSubmitterYouNeedAStepAp => "To build up a process submitter you need a step ap.";
                public static string UnableToFindTheProcessInformationForThis => "Unable to find the process information for this: {0}.";
                public static string UpdatesHaveBeenPrevented => "Updates have been prevented.";
                public static string UserAccountCannotBeCreatedDueToSecurity => "User account cannot be created due to security.";
            }
            public static class Security
            {
                public static string SecurityException => "Security exception.";
            }
        }
    }
}

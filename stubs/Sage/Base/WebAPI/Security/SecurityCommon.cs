// Stand-in for the maker's Web API base (Sage.Base.WebAPI.Security): SecurityCommon and its CallSecurityType, written from its callers.
namespace Sage.Base.WebAPI.Security
{
    public static class SecurityCommon
    {
        /// <summary>
        /// The check a security filter asks for. The filters and the checks (CheckSecurityService,
        /// BaseCallSecurity) name one check under several names; such names share one value, so a
        /// filter reaches the check its name describes. Names that a switch lists as separate cases
        /// keep separate values.
        /// </summary>
        public enum CallSecurityType
        {
            // BaseCallSecurity: always refused. SecurityBaseActionFilter's default.
            None = 0,

            // CheckSecurityService checks.
            WillCheckLater_Return_Reject = 1,
            NoClaim = WillCheckLater_Return_Reject,            // APIHeaderAccessFilter: unknown access letter

            FamilyMemberDetails = 2,
            ViewFamilyMemberDetail = FamilyMemberDetails,

            Documents = 3,
            DocumentManagementView = Documents,

            CustomDocuments = 4,
            ViewCustomDocument = CustomDocuments,

            UploadDocument = 5,
            DocumentManagementUpload = UploadDocument,

            ClonedEntityDetails = 6,
            ViewClonedEntityDetail = ClonedEntityDetails,

            ModuleParameter = 7,
            PerformanceModuleLoading = ModuleParameter,        // ModuleSecurityFilter

            StepAdmin = 8,
            StepAdminPrivilege = StepAdmin,

            EntityReports = 9,                                 // ImpersonationFilter
            AccessReportsToEntity = EntityReports,             // AccessEntityReportsToImpersonatedEntity

            Reports = 10,
            ViewReportSecurity = Reports,

            PortalTypeFilter = 11,
            PerformancePortal = PortalTypeFilter,              // PortalTypeFilter

            EmployeeClaimsProcessed = 12,
            AccessEmployeeClaims = EmployeeClaimsProcessed,

            Process = 13,
            ViewProcess = Process,

            ContractStep = 14,
            ViewSteps = ContractStep,                          // ViewContractStepFilter

            EmployeeTrainingDates = 16,
            EmployeeQualDates = 17,

            Notification = 18,
            NotificationView = Notification,

            RequiresAPIKey = 19,
            IntegrationSharedSecret = RequiresAPIKey,

            // APIHeaderAccessFilter letters as the service reads them: C create header, V validate,
            // P process, G generic get, O POST, U PUT, E GET, D DELETE.
            HasAccessCreateHeaderAPI = 20,
            OperationHIEMCreate = HasAccessCreateHeaderAPI,
            HasAccessValidateHeaderAPI = 21,
            OperationHIEMView = HasAccessValidateHeaderAPI,
            HasAccessProcessHeaderAPI = 22,
            OperationHIEMPatch = HasAccessProcessHeaderAPI,
            HasAccessGenericAPI = 23,
            OperationHIEMGenericGet = HasAccessGenericAPI,
            HasAccessToPostAPI = 24,
            OperationHIEMViewCTT = HasAccessToPostAPI,
            HasAccessToPutAPI = 25,
            OperationHIEMUpdateCTT = HasAccessToPutAPI,
            HasAccessToGetAPI = 26,
            WebAPIPerformanceAddEmployee = HasAccessToGetAPI,
            HasAccessToDeleteAPI = 27,
            OperationHIEMDocumentManagement = HasAccessToDeleteAPI,

            EntityIDSecurity = 28,
            Impersonation = EntityIDSecurity,                  // ImpersonationEntityFilter
            SelectedEntityOrReportsTo = EntityIDSecurity,      // EnsureEmployeeEntityRelationshipSecurityFilter

            // BaseCallSecurity.CheckSecurity: the employee security per workflow flag.
            ApprovalEmployee = 30,
            ApprovalTask = ApprovalEmployee,

            ViewEmployee = 31,
            HasPerformanceReview = 32,

            PerformanceContract = 33,
            WebAPIPerformancePortal = PerformanceContract,

            ViewReports = 34,

            BankingDetailEmployee = 35,
            LoanCreate = BankingDetailEmployee,                // CreateBankDetailSecurityFilter
            BankingDetailEmployeeRead = 36,
            ViewBankDetail = BankingDetailEmployeeRead,

            BasicDetailEmployee = 37,
            CreateBasicInformation = BasicDetailEmployee,
            BasicDetailEmployeeRead = 38,
            ViewBasicInformation = BasicDetailEmployeeRead,

            ClaimsEmployee = 39,
            CreateClaims = ClaimsEmployee,

            LeaveEmployee = 40,
            LeaveCreate = LeaveEmployee,

            OtherWorkflowEmployee = 41,
            CreateOtherWorkflow = OtherWorkflowEmployee,

            ViewPayslips = 42,
            PaySlips = ViewPayslips,

            ViewTaxCertificates = 43,
            TaxCertificates = ViewTaxCertificates,

            ChangePasswordEmployee = 44,
            ChangePassword = ChangePasswordEmployee,

            CreateDirectReportsUser = 45,
            AdministrationCreateUser = CreateDirectReportsUser,

            BeneficiaryEmployee = 46,
            OperationWFBeneficiary = BeneficiaryEmployee,

            DriversLicenseEmployee = 47,
            Driverlicense = DriversLicenseEmployee,

            TrainingCreate = 48,
            WebAPITrainingPortal = TrainingCreate,             // TrainingSecurityFilter
            TrainingEdit = 49,
            WebAPIQualificationPortal = TrainingEdit,          // QualificationSecurityFilter

            // BaseCallSecurity: the reports-to row's PerformanceReview flag (PerformanceReviewSecurityFilter).
            PerformanceReview = 50,

            // CheckSecurityService: contract owner or HR portal (ViewPerformanceReviewFilter).
            ViewPerformanceReview = 51,
        }
    }
}

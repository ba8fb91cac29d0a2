/*
 * Builds read-only employee views for an API and returns each as JSON in an IResultModel.
 * GetFullEmployee resolves an employee from employee, company and company-rule codes. It loads the
 * employee, its company, its GenEntity record and its employee rule, and turns each related lookup
 * ID into that lookup's code. It then flattens all of this, plus addresses, contacts, bank
 * accounts, driver's licences and hierarchies, into one GetFullEmployeeDTO. The other three
 * methods find a GenEntity ID by codes, by a numeric employee ID string or by an identity number,
 * and return that entity as serialised by GenEntityToString. Exceptions caught inside the try
 * blocks become Success false with the exception's message rather than being rethrown.
 */
using Newtonsoft.Json.Linq;
using ZalsaZo.DalmeNia.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using VIP.Base.BaseBO.Company;
using VIP.Base.BaseBO.Employee;
using VIP.Base.BaseBO.Entity;
using VIP.Base.BaseBO.Payroll;
using VIP.Base.BaseCsla;
using VIP.BaseInterfaces.WebAPI.Base;

namespace ZalsaZo.DalmeNia.Base.Factories
{
	public partial class EmployeeFullFactory : APIFactoryBase
	{
		/// <summary>
		/// Create a full employee with hierarchies
		/// </summary>
		/// <param name="employeeCode"></param>
		/// <param name="companyCode"></param>
		/// <param name="companyRuleCode"></param>
		/// <returns></returns>
		public async Task<IResultModel> GetFullEmployee(string employeeCode, string companyCode, string companyRuleCode)
		{
			// Declared outside the try because serialisation after the try reads it; that point is
			// reached only when loading and mapping threw nothing.
			GetFullEmployeeDTO fullEmp = new GetFullEmployeeDTO();
			IResultModel result = new ResultModel();
			try
			{
				// The result object is handed to the resolver, and Success is not checked here, so
				// loading goes on with whatever ID comes back; the state of result is only
				// examined by ContainsErrorRules at the end of the method.
				int empID = ResolveEmployeeIDFromCodeAndCompanyRule(result, employeeCode, companyCode, companyRuleCode, true);

				// Employee and company are fetched straight from non-nullable IDs. Each nullable
				// lookup ID below is tested against null before its Get call, and the matching
				// code in the DTO stays unset when the ID is null.
				VIP.Base.BaseBO.Employee.Employee employee = VIP.Base.BaseBO.Employee.Employee.GetEmployee(empID);
				VIP.Base.BaseBO.Company.Company company = VIP.Base.BaseBO.Company.Company.GetCompany(employee.CompanyID);
				UIFStatus uifStatus = null;
				// The UIF status is loaded only when the employee has one, and it in turn gates
				// the EmployeeUIF query below.
				if (employee.UIFStatusID != null)
				{
					uifStatus = UIFStatus.GetUIFStatus(employee.UIFStatusID.Value);
				}

				EmployeeUIF employeeUif = null;
				if (uifStatus != null)
				{
					// Selects the EmployeeUIF row for both this employee and its current status,
					// with IgnoreSecurity set; for employee 42 with status 3 the filter reads
					// EmployeeID = '42' AND UIFStatusID = 3.
					CustomQueryConditions customQuery = new CustomQueryConditions();
					customQuery.SQLWhere = string.Format("EmployeeID = '{0}' AND UIFStatusID = {1}", empID, uifStatus.UIFStatusID);
					customQuery.IgnoreSecurity = true;
					// Only the first matching row is kept; no match leaves employeeUif null, so
					// UIFStartDate is not set.
					employeeUif = VIP.Base.BaseBO.Employee.EmployeeUIFList.GetCustom(customQuery).FirstOrDefault();
				}


				VIP.Base.BaseBO.Entity.GenEntity genEntity = VIP.Base.BaseBO.Entity.GenEntity.GetGenEntity(employee.GenEntityID);


				// The employee rule supplies the tax branch, company rule, pay values, funds,
				// leave policy and hierarchy links used below, and is used without a null check,
				// so it must exist.
				VIP.Base.BaseBO.Employee.EmployeeRule empRule = employee.GetEmployeeRule();
				VIP.Base.BaseBO.Employee.TaxBranch taxBranch = null;
				if (empRule.TaxBranchID != null)
				{
					taxBranch = VIP.Base.BaseBO.Employee.TaxBranch.GetTaxBranch(empRule.TaxBranchID.Value);
				}
				VIP.Base.BaseBO.Employee.JobTitleType jobTitleType = null;
				if (employee.JobTitleTypeID != null)
				{
					jobTitleType = VIP.Base.BaseBO.Employee.JobTitleType.GetJobTitleType(employee.JobTitleTypeID.Value);
				}
				VIP.Base.BaseBO.Employee.JobGrade jobGrade = null;
				if (employee.JobGradeID != null)
				{
					jobGrade = VIP.Base.BaseBO.Employee.JobGrade.GetJobGrade(employee.JobGradeID.Value);
				}
				VIP.Base.BaseBO.Employee.TerminationReason terminationReason = null;
				if (employee.TerminationReasonID != null)
				{
					terminationReason = VIP.Base.BaseBO.Employee.TerminationReason.GetTerminationReason(employee.TerminationReasonID.Value);
				}
				VIP.Base.BaseBO.Employee.NatureOfContract natureOfContract = null;
				if (employee.NatureOfContractID != null)
				{
					natureOfContract = VIP.Base.BaseBO.Employee.NatureOfContract.GetNatureOfContract(employee.NatureOfContractID.Value);
				}
				// Entity type and subtype IDs are non-nullable here, so both lookups are required
				// and their codes are always copied.
				VIP.Base.BaseBO.Entity.GenEntityType genEntityType = VIP.Base.BaseBO.Entity.GenEntityType.GetGenEntityType(employee.GenEntityTypeID);
				VIP.Base.BaseBO.Entity.GenEntitySubType genEntitySubType = VIP.Base.BaseBO.Entity.GenEntitySubType.GetGenEntitySubType(employee.GenEntitySubTypeID);
				VIP.Base.BaseBO.Entity.TitleType titleType = null;
				if (genEntity.TitleTypeID != null)
				{
					titleType = VIP.Base.BaseBO.Entity.TitleType.GetTitleType(genEntity.TitleTypeID.Value);
				}
				VIP.Base.BaseBO.Entity.MaritalStatusType maritalStatusType = null;
				if (genEntity.MaritalStatusTypeID != null)
				{
					maritalStatusType = VIP.Base.BaseBO.Entity.MaritalStatusType.GetMaritalStatusType(genEntity.MaritalStatusTypeID.Value);
				}
				VIP.Base.BaseBO.Entity.IdentityType identityType = null;
				if (genEntity.IdentityTypeID != null)
				{
					identityType = VIP.Base.BaseBO.Entity.IdentityType.GetIdentityType(genEntity.IdentityTypeID.Value);
				}
				VIP.Base.BaseBO.Entity.LanguageType languageType = null;
				if (genEntity.LanguageTypeID != null)
				{
					languageType = VIP.Base.BaseBO.Entity.LanguageType.GetLanguageType(genEntity.LanguageTypeID.Value);
				}
				VIP.Base.BaseBO.Entity.DisabilityType disabilityType = null;
				if (genEntity.DisabilityTypeID != null)
				{
					disabilityType = VIP.Base.BaseBO.Entity.DisabilityType.GetDisabilityType(genEntity.DisabilityTypeID.Value);
				}
				VIP.Base.BaseBO.Entity.EthnicType ethnicType = null;
				if (genEntity.EthnicTypeID != null)
				{
					ethnicType = VIP.Base.BaseBO.Entity.EthnicType.GetEthnicType(genEntity.EthnicTypeID.Value);
				}
				VIP.Base.BaseBO.Entity.RaceGroup raceGroup = null;
				if (genEntity.RaceGroupID != null)
				{
					raceGroup = VIP.Base.BaseBO.Entity.RaceGroup.GetRaceGroup(genEntity.RaceGroupID.Value);
				}
				VIP.Base.BaseBO.Entity.Religion religion = null;
				if (genEntity.ReligionID != null)
				{
					religion = VIP.Base.BaseBO.Entity.Religion.GetReligion(genEntity.ReligionID.Value);
				}
				// CompanyRuleID on the rule is used directly, so every employee rule must point at
				// a company rule for the mapping to succeed.
				VIP.Base.BaseBO.Company.CompanyRule companyRule = VIP.Base.BaseBO.Company.CompanyRule.GetCompanyRule(empRule.CompanyRuleID);
				VIP.Base.BaseBO.Employee.IncreaseReasonType increaseReasonType = null;
				if (empRule.IncreaseReasonTypeID != null)
				{
					increaseReasonType = VIP.Base.BaseBO.Employee.IncreaseReasonType.GetIncreaseReasonType(empRule.IncreaseReasonTypeID.Value);
				}
				RemunerationDefinitionHeader remunerationDefinitionHeader = null;
				if (empRule.RemunerationDefinitionHeaderID != null)
				{
					remunerationDefinitionHeader = RemunerationDefinitionHeader.GetRemunerationDefinitionHeader(empRule.RemunerationDefinitionHeaderID.Value);
				}
				VIP.Base.BaseBO.Payroll.CPFPolicy cPFPolicy = null;
				if (empRule.CPFVoluntaryPolicyID != null)
				{
					cPFPolicy = VIP.Base.BaseBO.Payroll.CPFPolicy.GetCPFPolicy(empRule.CPFVoluntaryPolicyID.Value);
				}
				VIP.Base.BaseBO.Employee.SocialSecurityFundType socialSecurityFundType = null;
				if (empRule.SocialSecurityFundTypeID != null)
				{
					socialSecurityFundType = VIP.Base.BaseBO.Employee.SocialSecurityFundType.GetSocialSecurityFundType(empRule.SocialSecurityFundTypeID.Value);
				}
				// Tax details live in a separate EmployeeTax row found by employee ID alone, with
				// IgnoreSecurity set; employee 42 gives the filter EmployeeID = '42'.
				CustomQueryConditions taxQuery = new CustomQueryConditions();
				taxQuery.SQLWhere = string.Format("EmployeeID = '{0}'", empID);
				taxQuery.IgnoreSecurity = true;
				// Only the first row is used; with none, employeeTax stays null and every tax
				// field in the DTO, including the tax status code, keeps its default.
				VIP.Base.BaseBO.Employee.EmployeeTax employeeTax = VIP.Base.BaseBO.Employee.EmployeeTaxList.GetCustom(taxQuery).FirstOrDefault();
				VIP.Base.BaseBO.Employee.TaxStatus taxStatus = null;
				if (employeeTax != null)
				{
					// TaxStatusID is not nullable, so a found tax row always causes a status
					// lookup.
					taxStatus = VIP.Base.BaseBO.Employee.TaxStatus.GetTaxStatus(employeeTax.TaxStatusID);
				}
				// An employee rule with no active leave policy leaves the leave policy null, and
				// the leave policy code in the DTO stays unset.
				var activeLeavePolicy = empRule.GetActiveEmployeeLeavePolicy();
				VIP.Base.BaseBO.Leave.LeavePolicy leavePolicy = null;
				if (activeLeavePolicy != null)
				{
					// The active policy link carries only the policy ID, so the LeavePolicy itself
					// is loaded to obtain its Code.
					int lpID = activeLeavePolicy.LeavePolicyID;
					leavePolicy = VIP.Base.BaseBO.Leave.LeavePolicy.GetLeavePolicy(lpID);
				}



				// Mapping phase: plain values are copied as they are, while a lookup's code is
				// copied only when that lookup was loaded, so DTO properties for missing lookups
				// keep their default values.
				fullEmp.EmployeeCode = employee.EmployeeCode;
				fullEmp.CompanyCode = company.CompanyCode;
				fullEmp.DateEngaged = employee.DateEngaged;
				if (taxBranch != null) fullEmp.TaxBranchCode = taxBranch.Code;
				if (uifStatus != null) fullEmp.UIFStatusCode = uifStatus.Code;
				if (employeeUif != null) fullEmp.UIFStartDate = employeeUif.StartDate;
				if (jobTitleType != null) fullEmp.JobTitleTypeCode = jobTitleType.Code;
				if (jobGrade != null) fullEmp.JobGradeCode = jobGrade.Code;
				fullEmp.TerminationDate = employee.TerminationDate;
				if (terminationReason != null) fullEmp.TerminationReasonCode = terminationReason.Code;
				fullEmp.FinalCalcNow = employee.FinalCalcNow;
				fullEmp.DateJoinedGroup = employee.DateJoinedGroup;
				fullEmp.LeaveStartDate = employee.LeaveStartDate;
				if (natureOfContract != null) fullEmp.NatureOfContractCode = natureOfContract.Code;
				fullEmp.ProbationPeriodEndDate = employee.ProbationPeriodEndDate;
				fullEmp.EntityCode = genEntity.EntityCode;
				fullEmp.GenEntityTypeCode = genEntityType.Code;
				fullEmp.GenEntitySubTypeCode = genEntitySubType.Code;
				fullEmp.CompanyName = genEntity.CompanyName;
				fullEmp.TaxNo = genEntity.TaxNo;
				fullEmp.TaxOffice = genEntity.TaxOffice;
				fullEmp.TaxRegistrationDate = genEntity.TaxRegistrationDate;
				if (titleType != null) fullEmp.TitleTypeCode = titleType.Code;
				fullEmp.Initials = genEntity.Initials;
				fullEmp.FirstName = genEntity.FirstName;
				fullEmp.SecondName = genEntity.SecondName;
				fullEmp.OtherNames = genEntity.OtherNames;
				fullEmp.KnownAsName = genEntity.KnownAsName;
				fullEmp.LastName = genEntity.LastName;
				fullEmp.MaidenName = genEntity.MaidenName;
				fullEmp.ArabicFullName = genEntity.ArabicFullName;
				if (maritalStatusType != null) fullEmp.MaritalStatusTypeCode = maritalStatusType.Code;
				if (identityType != null) fullEmp.IdentityTypeCode = identityType.Code;
				fullEmp.IDNumber = genEntity.IDNumber;
				fullEmp.BirthDate = genEntity.BirthDate;
				fullEmp.BirthCertificateNumber = genEntity.BirthCertificateNumber;
				fullEmp.CityOfBirth = genEntity.CityOfBirth;
				fullEmp.Gender = genEntity.Gender;
				// Language is the one lookup mapped from LanguageCode instead of Code.
				if (languageType != null) fullEmp.LanguageTypeCode = languageType.LanguageCode;
				fullEmp.NationalityCountryCode = genEntity.NationalityCountryCode;
				fullEmp.CountryOfBirth = genEntity.CountryOfBirth;
				fullEmp.PassportNo = genEntity.PassportNo;
				fullEmp.PassportCountryCode = genEntity.PassportCountryCode;
				fullEmp.Disabled = genEntity.Disabled;
				if (disabilityType != null) fullEmp.DisabilityTypeCode = disabilityType.Code;
				if (ethnicType != null) fullEmp.EthnicTypeCode = ethnicType.Code;
				fullEmp.RacialGroup = genEntity.RacialGroup;
				if (raceGroup != null) fullEmp.RaceGroupCode = raceGroup.Code;
				if (religion != null) fullEmp.ReligionCode = religion.Code;
				fullEmp.BloodGroup = genEntity.BloodGroup;
				fullEmp.HomeNumber = genEntity.HomeNumber;
				fullEmp.WorkNumber = genEntity.WorkNumber;
				fullEmp.FaxNumber = genEntity.FaxNumber;
				fullEmp.CellNumber = genEntity.CellNumber;
				fullEmp.EmailAddress = genEntity.EmailAddress;
				fullEmp.CompanyRuleCode = companyRule.CompanyRuleCode;
				fullEmp.HoursPerPeriod = empRule.HoursPerPeriod;
				fullEmp.HoursPerDay = empRule.HoursPerDay;
				fullEmp.AnnualSalary = empRule.AnnualSalary;
				fullEmp.PeriodSalary = empRule.PeriodSalary;
				fullEmp.OverrideAnnualBonusCalcRecurrence = empRule.OverrideAnnualBonusCalcRecurrence;
				fullEmp.CalendarMonth = empRule.CalendarMonth;
				fullEmp.PeriodInMonth = empRule.PeriodInMonth;
				fullEmp.DefaultShiftsPerPeriod = empRule.DefaultShiftsPerPeriod;
				fullEmp.RatePerDay = empRule.RatePerDay;
				fullEmp.RatePerHour = empRule.RatePerHour;
				fullEmp.PensionFundStartDate = empRule.PensionFundStartDate;
				fullEmp.ProvidentFundStartDate = empRule.ProvidentFundStartDate;
				fullEmp.ZoneCodes = empRule.ZoneCodeIDs;
				if (increaseReasonType != null) fullEmp.IncreaseReasonTypeCode = increaseReasonType.Code;
				fullEmp.MedicalStartDate = empRule.MedicalStartDate;
				if (remunerationDefinitionHeader != null) fullEmp.RemunerationDefinitionHeaderCode = remunerationDefinitionHeader.Code;
				if (cPFPolicy != null) fullEmp.CPFVoluntaryPolicyCode = cPFPolicy.Code;
				if (socialSecurityFundType != null) fullEmp.SocialSecurityFundTypeCode = socialSecurityFundType.Code;
				fullEmp.SDLExempt = empRule.SDLExempt;
				// All tax fields are grouped under one check because they come from the same
				// optional EmployeeTax row; the tax status code additionally needs the status
				// lookup to have loaded.
				if (employeeTax != null)
				{
					fullEmp.LegallyRetiredforTaxPurpose = employeeTax.LegallyRetiredforTaxPurpose;
					fullEmp.ForeignIncome = employeeTax.ForeignIncome;
					if (taxStatus != null) fullEmp.TaxStatusCode = taxStatus.Code;
					fullEmp.TaxStartDate = employeeTax.TaxStartDate;
					fullEmp.TaxCalculation = employeeTax.TaxCalculation;
					fullEmp.DirectiveNumber = employeeTax.DirectiveNumber;
					fullEmp.DirectivePercentage = employeeTax.DirectivePercentage;
					fullEmp.DirectiveTaxAmount = employeeTax.DirectiveTaxAmount;
					fullEmp.DeemedRemuneration = employeeTax.DeemedRemuneration;
					fullEmp.UseTaxValue1 = employeeTax.UseTaxValue1;
					fullEmp.UseTaxValue2 = employeeTax.UseTaxValue2;
				}
				if (leavePolicy != null) fullEmp.LeavePolicyCode = leavePolicy.Code;



				// Each stored address becomes one output address, appended in the order of
				// AddressItems; an empty collection adds nothing. fullEmp.Addresses is added to
				// without being created here, so the DTO must provide the list.
				foreach (VIP.Base.BaseBO.Entity.Address address in genEntity.AddressItems)
				{


					ZalsaZo.DalmeNia.Models.Address fullEmpAddr = new ZalsaZo.DalmeNia.Models.Address();

					// Service type and district are optional per address, so each one is looked up
					// only when its ID is set, and its code is copied only when loaded.
					VIP.Base.BaseBO.Entity.AddressServiceType addressServiceType = null;
					if (address.AddressServiceTypeID != null)
					{
						addressServiceType = VIP.Base.BaseBO.Entity.AddressServiceType.GetAddressServiceType(address.AddressServiceTypeID.Value);
					}
					VIP.Base.BaseBO.Entity.District district = null;
					if (address.DistrictID != null)
					{
						district = VIP.Base.BaseBO.Entity.District.GetDistrict(address.DistrictID.Value);
					}
					fullEmpAddr.UseWork = address.UseWork;
					fullEmpAddr.UsePhysical = address.UsePhysical;
					fullEmpAddr.UsePostal = address.UsePostal;
					if (addressServiceType != null) fullEmpAddr.AddressServiceTypeCode = addressServiceType.Code;
					fullEmpAddr.CorrespondenceAddress = address.CorrespondenceAddress;
					fullEmpAddr.UnitPostalNumber = address.UnitPostalNumber;
					fullEmpAddr.Complex = address.Complex;
					fullEmpAddr.LevelFloor = address.LevelFloor;
					fullEmpAddr.Block = address.Block;
					fullEmpAddr.StreetNumber = address.StreetNumber;
					fullEmpAddr.StreetFarmName = address.StreetFarmName;
					fullEmpAddr.SuburbDistrict = address.SuburbDistrict;
					if (district != null) fullEmpAddr.DistrictCode = district.Code;
					fullEmpAddr.CityTown = address.CityTown;
					fullEmpAddr.Province = address.Province;
					fullEmpAddr.PostalCode = address.PostalCode;
					fullEmpAddr.PostalAgency = address.PostalAgency;
					fullEmpAddr.PostOffice = address.PostOffice;
					fullEmpAddr.PostalAddressNumber = address.PostalAddressNumber;
					fullEmpAddr.OtherServiceType = address.OtherServiceType;
					fullEmpAddr.CareOf = address.CareOf;
					fullEmpAddr.CareOfName = address.CareOfName;
					fullEmpAddr.CountryCode = address.CountryCode;
					// Carries the stored address's ID into the output alongside its codes and text
					// fields.
					fullEmpAddr.AddressID = address.AddressID;

					fullEmp.Addresses.Add(fullEmpAddr);

				}




				foreach (VIP.Base.BaseBO.Entity.Contact contact in genEntity.ContactItems)
				{
					ZalsaZo.DalmeNia.Models.Contact fullEmpContact = new ZalsaZo.DalmeNia.Models.Contact();

					// ContactTypeID is non-nullable, so each contact costs one required type
					// lookup before its code is copied.
					VIP.Base.BaseBO.Entity.ContactType contactType = VIP.Base.BaseBO.Entity.ContactType.GetContactType(contact.ContactTypeID);
					fullEmpContact.ContactTypeCode = contactType.Code;
					fullEmpContact.ContactDetail = contact.ContactDetail;
					fullEmpContact.ContactID = contact.ContactID;

					fullEmp.Contacts.Add(fullEmpContact);


				}


				foreach (VIP.Base.BaseBO.Entity.BankDetail bankDetail in genEntity.BankDetailItems)
				{
					ZalsaZo.DalmeNia.Models.BankAccount fullEmpBank = new ZalsaZo.DalmeNia.Models.BankAccount();

					// Bank, account type and branch IDs are all used directly, so each bank detail
					// makes three lookups and needs all three to exist; the branch contributes its
					// BranchCode rather than a Code.
					VIP.Base.BaseBO.Entity.Bank bank = VIP.Base.BaseBO.Entity.Bank.GetBank(bankDetail.BankID);
					VIP.Base.BaseBO.Entity.AccountType accountType = VIP.Base.BaseBO.Entity.AccountType.GetAccountType(bankDetail.AccountTypeID);
					VIP.Base.BaseBO.Entity.BankBranch bankBranch = VIP.Base.BaseBO.Entity.BankBranch.GetBankBranch(bankDetail.BankBranchID);
					fullEmpBank.AccountHolderRelationship = bankDetail.AccountHolderRelationship;
					fullEmpBank.AccountName = bankDetail.AccountName;
					fullEmpBank.BankCode = bank.Code;
					fullEmpBank.AccountTypeCode = accountType.Code;
					fullEmpBank.AccountNo = bankDetail.AccountNo;
					fullEmpBank.BankBranchCode = bankBranch.BranchCode;
					fullEmpBank.Ccy = bankDetail.Ccy;
					fullEmpBank.DefaultInd = bankDetail.DefaultInd;

					fullEmp.BankAccounts.Add(fullEmpBank);

				}

				foreach (VIP.Base.BaseBO.Entity.DriversLicenses license in genEntity.DriversLicensesItems)
				{
					ZalsaZo.DalmeNia.Models.DriversLicense fullEmpLic = new ZalsaZo.DalmeNia.Models.DriversLicense();

					// Licence category and restriction are optional, so each is looked up only
					// when its ID is set and its code is copied only when loaded.
					VIP.Base.BaseBO.Entity.LicenseCategoriesType licenseCategoriesType = null;
					if (license.LicenseCategoriesTypeID != null)
					{
						licenseCategoriesType = VIP.Base.BaseBO.Entity.LicenseCategoriesType.GetLicenseCategoriesType(license.LicenseCategoriesTypeID.Value);
					}
					VIP.Base.BaseBO.Entity.LicenseRestrictionsType licenseRestrictionsType = null;
					if (license.LicenseRestrictionsTypeID != null)
					{
						licenseRestrictionsType = VIP.Base.BaseBO.Entity.LicenseRestrictionsType.GetLicenseRestrictionsType(license.LicenseRestrictionsTypeID.Value);
					}
					fullEmpLic.IssueDate = license.IssueDate;
					fullEmpLic.ExpiryDate = license.ExpiryDate;
					fullEmpLic.LicenseNumber = license.LicenseNumber;
					if (licenseCategoriesType != null)
						fullEmpLic.LicenseCategoriesTypeCode = licenseCategoriesType.Code;
					if (licenseRestrictionsType != null)
						fullEmpLic.LicenseRestrictionsTypeCode = licenseRestrictionsType.Code;
					fullEmpLic.CountryCode = license.CountryCode;
					fullEmpLic.DriversLicensesID = license.DriversLicensesID;

					fullEmp.DriversLicenses.Add(fullEmpLic);

				}


				// Hierarchy links come from the employee rule, not the GenEntity. The header is
				// required and always supplies HierarchyHeaderCode, while a link without a
				// HierarchyID still produces an entry, only with HierarchyCode unset.
				foreach (VIP.Base.BaseBO.Employee.EmployeeRuleHierarchyRel hierarchy in empRule.EmployeeRuleHierarchyRelItems)
				{
					ZalsaZo.DalmeNia.Models.Hierarchy fullEmpHierarchy = new ZalsaZo.DalmeNia.Models.Hierarchy();
					VIP.Base.BaseBO.Entity.HierarchyHeader hierarchyHeader = VIP.Base.BaseBO.Entity.HierarchyHeader.GetHierarchyHeader(hierarchy.HierarchyHeaderID);
					VIP.Base.BaseBO.Entity.Hierarchy hier = null;
					if (hierarchy.HierarchyID != null)
					{
						hier = VIP.Base.BaseBO.Entity.Hierarchy.GetHierarchy(hierarchy.HierarchyID.Value);
					}
					fullEmpHierarchy.HierarchyHeaderCode = hierarchyHeader.Code;
					if (hier != null) fullEmpHierarchy.HierarchyCode = hier.HierarchyCode;

					fullEmp.Hierarchies.Add(fullEmpHierarchy);

				}

			}
			catch (Exception ex)
			{
				// Any exception during loading or mapping ends the call here, so Data is never set
				// and no partly built employee is returned.
				result.Success = false;
				result.Message = ex.Message;
				return result;
			}


			//now we set the full thing
			string empString = FullEmployeeDTOtoString(fullEmp);
			
			// The DTO is turned into a string by FullEmployeeDTOtoString and parsed back into a
			// JObject. Because this runs outside the try, an exception here is not converted into
			// a failed result; it faults the returned task instead.
			JObject empJson = JObject.Parse(empString);
			result.Data = empJson;
			result.Success = true;
			
			// Overrides the success set just above: if the result holds error rules by this point,
			// including any left by the resolver, Data is cleared and Success is set to false,
			// while Message is left unchanged.
			if (result.ContainsErrorRules())
			{
				result.Data = null;
				result.Success = false;
			}


			return result;
		}








		/// <summary>
		/// gets the GenEntity with some data, gettig all the address and so on takes a long time.
		/// </summary>
		/// <param name="employeeCode"></param>
		/// <param name="companyCode"></param>
		/// <param name="companyRuleCode"></param>
		/// <returns></returns>
		public async Task<IResultModel> GetFullEmployeeWithEmployeeCode(string employeeCode, string companyCode, string companyRuleCode)
		{
			// Success starts true, so the check on it after resolving reflects only what the
			// resolver did to the result.
			IResultModel result = new ResultModel();
			result.Success = true;
			try
			{
				// Minus one marks "no entity found"; it stays that way when the resolver leaves
				// Success false, and the employee is then never loaded.
				int genEntId = -1;

				int empID = ResolveEmployeeIDFromCodeAndCompanyRule(result, employeeCode, companyCode, companyRuleCode, true);
				if (result.Success)
				{
					VIP.Base.BaseBO.Employee.Employee employee = VIP.Base.BaseBO.Employee.Employee.GetEmployee(empID);
					genEntId = employee.GenEntityID;
				}


				if (genEntId == -1)
				{
					result.Success = false;
					// The message set here replaces whatever Message held; an unresolved code E100
					// gives "Could not find employee with Employee Code: E100".
					result.Message = string.Format("Could not find employee with Employee Code: {0}", employeeCode);
					return result;
				}

				// Unlike GetFullEmployee, only the GenEntity is serialised, through
				// GenEntityToString, with no employee-rule, tax or hierarchy data.
				VIP.Base.BaseBO.Entity.GenEntity entity = VIP.Base.BaseBO.Entity.GenEntity.GetGenEntity(genEntId);
				string entityJson = GenEntityToString(entity);

				// Parsing happens inside the try, so a string that is not a JSON object becomes a
				// failed result carrying the parser's message.
				result.Data = JObject.Parse(entityJson);
				result.Success = true;
			}
			catch (Exception ex)
			{
				result.Success = false;
				result.Message = ex.Message;
			}


			return result;
		}

        /// <summary>
        /// gets the GenEntity with some data, gettig all the address and so on takes a long time.
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public async Task<IResultModel> GetFullEmployeeWithEmployeeID(string identifier)
		{
			// Success is not preset here; each path below assigns it before returning.
			IResultModel result = new ResultModel();
			try
			{
                int genEntId = -1;

				int empID = -1;
				// The identifier must be an integer string: "12" loads employee 12, while "abc"
				// fails to parse, leaves genEntId at minus one and yields the not-found message
				// naming "abc".
				if(int.TryParse(identifier, out empID))
				{
                    VIP.Base.BaseBO.Employee.Employee employee = VIP.Base.BaseBO.Employee.Employee.GetEmployee(empID);
                    genEntId = employee.GenEntityID;
                }	


                if (genEntId == -1)
                {
                    result.Success = false;
                    result.Message = string.Format("Could not find employee with Employee ID: {0}", identifier);
                    return result;
                }

                // The full GenEntity is loaded again from the ID taken from the employee, then
                // serialised and parsed exactly as in the code-based lookup.
                VIP.Base.BaseBO.Entity.GenEntity entity = VIP.Base.BaseBO.Entity.GenEntity.GetGenEntity(genEntId);
                string entityJson = GenEntityToString(entity);

                result.Data = JObject.Parse(entityJson);
                result.Success = true;
            }
			catch (Exception ex)
			{
				result.Success = false;
				result.Message = ex.Message;
			}

			return result;
		}

		/// <summary>
		/// GetFullEmployeeWithIdNumber
		/// </summary>
		/// <param name="idNumber"></param>
		/// <returns></returns>
		public async Task<IResultModel> GetFullEmployeeWithIdNumber(string idNumber)
		{
			IResultModel result = new ResultModel();
			try
			{
                // The ID number goes through GetSafeSQLSearchCode before being placed in the
                // filter, and only entities whose ProcessID is null qualify.
                string customQuery = string.Format("IDNumber = '{0}' AND ProcessID IS NULL", VIPBaseCommon.GetSafeSQLSearchCode(idNumber, false));
                VIP.Base.BaseBO.Entity.ReadOnly.GenEntityList entityList = VIP.Base.BaseBO.Entity.ReadOnly.GenEntityList.GetGenEntityList(customQuery, "");

                int genEntId = -1;
                // Only the first entity in the list is used and the loop stops there, so with
                // duplicate ID numbers the rest are ignored; an empty list leaves genEntId at
                // minus one.
                foreach (VIP.Base.BaseBO.Entity.ReadOnly.GenEntity ge in entityList)
                {
                    genEntId = ge.GenEntityID;
                    break;
                }


                if (genEntId == -1)
				{
					result.Success = false;
					result.Message = string.Format("Could not find employee with ID number: {0}", idNumber);
					return result;
				}

				// The list entry supplies only the ID; the full GenEntity is fetched separately so
				// GenEntityToString works on the complete record.
				VIP.Base.BaseBO.Entity.GenEntity entity = VIP.Base.BaseBO.Entity.GenEntity.GetGenEntity(genEntId);
				string entityJson = GenEntityToString(entity);

				// As in the other lookups, a parse failure is caught below and returned as Success
				// false with the exception's message.
				result.Data = JObject.Parse(entityJson);
				result.Success = true;
			}
			catch (Exception ex)
			{
				result.Success = false;
				result.Message = ex.Message;
			}


			return result;
		}







    }
}

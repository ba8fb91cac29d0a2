/*
 * Creates, updates and reads the right-of-use motor vehicle records kept under an employee's
 * fringe benefit definitions, from a JSON request that holds one employee and a list of vehicle
 * lines. The create, update and get methods each parse the request and load the employee. Then,
 * line by line, they find the pay run definition by its code and walk the employee's payslip
 * definitions for it. They check through CheckPayRunStatus that the run is open in the active
 * period, and confirm the payroll definition is linked to that pay run and is of the MOTVEH fringe
 * benefit type. Create and update then write the vehicle record, carry its values onto the vehicle
 * lines of the employee's payslips in that pay run, and save the employee; get only copies records
 * into view models. Open-or-closed answers are cached per pay run definition in payRunList for the
 * life of the factory object, and ResolveCodesToIDs fills company, employee, pay run and payroll
 * definition IDs from their codes.
 */
using ZalsaZo.DalmeNia.Base.Factories;
using ZalsaZo.DalmeNia.Models;
using ZalsaZo.DalmeNia.Models.Custom;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VIP.Base.BaseBO.Common;
using VIP.Base.BaseBO.Company;
using VIP.Base.BaseBO.Payroll;
using VIP.Base.BaseBO.Employee;
using VIP.Base.BaseBO.EmployeeManagement;
using VIP.Base.BaseBO;
using VIP.Base.BaseBO.API;
using VIP.Base.BaseCsla;
using VIP.Base.BaseBO.Company.ReadOnly;
using VIP.BaseInterfaces.BusinessLogic.Base;
using VIP.BaseInterfaces.WebAPI.Base;
using StaticCSLAObjects = VIP.Base.BaseBO.Company.StaticCSLAObjects;

namespace ZalsaZo.DalmeNia.Factories
{
    /// <summary>
    /// Builds on APIFactoryBase, whose helpers the methods here use: JSON parsing, employee manager
    /// setup, code-to-ID lookup and recording business rules on a result. The override
    /// ResolveCodesToIDs fills the IDs for this model's codes.
    /// </summary>
    public class FBMotorVehicleFactory : APIFactoryBase
    {
        /// <summary>
        /// Caches, per factory object, whether the pay run of a pay run definition ID is open.
        /// CheckPayRunStatus fills it and nothing in this class clears it, so an answer seen once
        /// is reused for the object's whole life.
        /// </summary>
        protected Dictionary<int, bool> payRunList = new Dictionary<int, bool>();

        public async Task<IResultModel> Validate(string JSonString, APIHeader header)
        {
            return new ResultModel();
        }

       
        public async Task<List<IResultModel>> ValidateAll(APILineList APILines, int? processItemCount = null)
        {
            // Create a list of results
            var resultList = new List<IResultModel>();

            return resultList;
        }

        public async Task<IResultModel> Process(string JSonString, APIHeader header)
        {
            return new ResultModel();
        }

        public async Task<List<IResultModel>> ProcessAll(APILineList APILines, int? processItemCount = null)
        {
            // Create a list of results
            var resultList = new List<IResultModel>();

            return resultList;
        }

        public bool ProcessMultiThreaded()
        {
            return false;
        }

        /// <summary>
        /// Adds one new vehicle record per request line under the employee's matching fringe
        /// benefit definition. It also fills the vehicle lines with an ID below zero on the first
        /// payslip of that pay run that carries the benefit. The whole request is refused up front
        /// if it has several defaults in one pay run or any empty description; after that, each
        /// line succeeds or fails on its own. A vehicle whose FBRightofUseVehicleId already exists
        /// under the definition only gets a warning and is not added.
        /// </summary>
        public async Task<List<IResultModel>> CreateMotorVehicleFringeBenefitAsync(string jSonModel)
        {
           

            ResultModel result = new ResultModel();
            var resultList = new List<IResultModel>();
            var useOfMotorVehicleModelList = new List<UseOfMotorVehicleModel>();

            // ResolveJSonStringToModel reports a parse failure through result.Success. On failure,
            // that same result is returned as the only entry and no employee is loaded.
            var model = await ResolveJSonStringToModel<UseOfMotorVehicleModel>(jSonModel, result);

            if (!result.Success)
            {
                resultList.Add(result);
                return resultList;
            }

            // The employee is loaded by the ID on the model, so EmployeeID must already be known
            // here, either sent in the JSON or resolved from EmployeeCode.
            EmployeeManager empmanager = SetupEmployeeManager(model.EmployeeID);

            EmployeeUber employeeUber = empmanager.GetActiveEmployeeUber() as EmployeeUber;

            // Without an employee, the call ends with one failure result and no line is handled.
            if(empmanager == null || employeeUber == null)
            {
                result.Success = false;
                result.Message = "Could not load the employee manager.";
                resultList.Add(result);
                return resultList;
            }

            // ValidateDefaultLines returns true when the request is invalid, that is, when more
            // than one line in one pay run of the active period is marked Default. The whole
            // request is then refused before any line is written.
            if (ValidateDefaultLines(model.MotorVehicleLines)==true)
            {
                result.Success = false;
                result.Message = "Could not add vehicle details. Only one Motor Vehicle detail can be set as default";
                resultList.Add(result);
                return resultList;
            }

            // A single line with a null or empty Description also refuses the whole request. Every
            // new vehicle record takes its description from the line, and the payslip step later
            // finds the saved vehicle by it.
            if(isEmptyDescriptionLines(model.MotorVehicleLines) == true)
            {
                result.Success = false;
                result.Message = "Could not add vehicle details. Vehicle description is required, Please check and correct vehicle details";
                resultList.Add(result);
                return resultList;
            }

            foreach (var lineModel in model.MotorVehicleLines)
            {
                if(lineModel != null)
                    useOfMotorVehicleModelList.Add(model);

                // Pay run definitions are looked up by a filter string built from the employee's
                // company rule and the line's code. Single quotes in the code are doubled so the
                // code stays one quoted value; for example, A'B becomes 'A''B'. A null code leaves
                // nothing between the quotes.
                var payRunDefs = PayRunDefList.GetPayRunDefList($"CompanyRuleID = {employeeUber.CompanyRuleID} and code = '{lineModel.PayRunDefinitionCode?.Replace("'", "''")}'", "");
                // The first match is taken as the line's pay run definition, so the code must
                // match at least one definition of the employee's company rule. The ID is written
                // back on the line and used for every later comparison.
                lineModel.PayRunDefinitonID = payRunDefs[0].PayRunDefID;

                // Traverse through the PayrunDefinitions
                foreach (var psDef in employeeUber.GetPayslipDefinitions())
                {
                    // Only payslip definitions of the line's pay run definition are handled. A
                    // line whose pay run has no payslip definition on the employee produces no
                    // result at all.
                    if (psDef.PayRunDefID == lineModel.PayRunDefinitonID)
                    {


                        //Find pay run def for this
                        if (CheckPayRunStatus(psDef.PayRunDefID, lineModel.PayRunDefinitionCode, result) == false)
                        {
                            // A closed pay run adds its error to the shared result, which is
                            // appended, and the loop moves on to the next payslip definition
                            // rather than ending the line. result is one object for the whole
                            // call, so every failure on any line adds its rule to it and appends
                            // it again.
                            resultList.Add(result);
                            continue;
                        }

                        // _result stays null and is what the existence check below receives for
                        // its rules, so that check's rules do not land on the shared result.
                        ResultModel _result = null;

                        // psDefline carries the line's codes and IDs into the existence check. Its
                        // LineType is not set here, so that check's switch sees whatever value the
                        // model starts with.
                        var psDefline = new PayslipDefLineModel();
                        psDefline.PayRunDefinitionCode = lineModel.PayRunDefinitionCode;
                        psDefline.PayRunDefinitionID = lineModel.PayRunDefinitonID;
                        psDefline.PayrollDefinitionCode = lineModel.PayrollDefinitionCode;
                        psDefline.PayrollDefinitionID = lineModel.PayrollDefinitionID;


                        // Check if fringeBenefit exists in the employee
                        if (!CheckIfPayDefPayrollDefinitionExist(employeeUber, lineModel.PayRunDefinitonID, lineModel.PayRunDefinitionCode, psDefline, _result))
                        {
                            // This part runs only when the existence check returns false. The
                            // payroll definition code must be among the fringe benefit relations
                            // of the pay run definition found above. The request's line type is
                            // cast to LineType, and only FringeBenefitDef can pass.
                            if (isPayrollDefinationAvalableforPayrun(payRunDefs[0], lineModel.PayrollDefinitionCode, (LineType)lineModel.LineType, result))
                            {
                                // The employee's own fringe benefit definition under this payslip
                                // definition is found by the payroll definition ID resolved for
                                // the line.
                                var employeeFringeBenefit = psDef.GetEmpFringeBenefitDef().GetEmpDefByDefID(lineModel.PayrollDefinitionID);
                                if (employeeFringeBenefit != null)
                                {
                                    // Get FringeBenefitType and FringeBenefitDef
                                    FringeBenefitType fringeBenefitType = FringeBenefitTypeList.GetFringeBenefitTypeList().FirstOrDefault(x => x.Code == "MOTVEH");
                                    // The MOTVEH fringe benefit type and the definition behind the
                                    // employee's definition are read from their full lists. Only a
                                    // definition of that type may carry vehicles.
                                    FringeBenefitDef fringeBenefitDef = FringeBenefitDefList.GetFringeBenefitDefList().FirstOrDefault(x => x.FringeBenefitDefID == employeeFringeBenefit.DefID);
                                    // Check if fringeBenefitDef and fringeBenefitType are of same type Motor vehicle
                                    if (fringeBenefitDef.FringeBenefitTypeID == fringeBenefitType.FringeBenefitTypeID)
                                    {

                                        // The vehicle records hang off the concrete
                                        // EmpFringeBenefitDef, so the found definition is cast to
                                        // reach them.
                                        var employeeVehicles = ((EmpFringeBenefitDef)employeeFringeBenefit).FBRightOfUseVehicleItems;

                                        // A vehicle whose ID already exists under this definition
                                        // is not added again. The line gets only a warning on the
                                        // shared result, and no payslip update, success result or
                                        // employee save follows for it.
                                        var existVehicle = employeeVehicles.FirstOrDefault(x => x.FBRightOfUseVehicleID == lineModel.FBRightofUseVehicleId);
                                        if (existVehicle != null)
                                        {
                                            AddBusinessRuleToResult(result, "FBRightofUseVehicle", "FBRightofUseVehicle", RuleSeverity.Warning,
                                                          "FBRightofUseVehicleId " + lineModel.FBRightofUseVehicleId.ToString() + " already exist");
                                        }

                                        else
                                        {
                                            // AddNewRec creates the record in this definition's
                                            // vehicle list, the same list the payslip step
                                            // searches later to find the saved vehicle.
                                            var newVehicle = employeeVehicles.AddNewRec();
                                            //transfer the Payslip 
                                            newVehicle.EmpFringeBenefitDefID = employeeFringeBenefit.EmpDefID;
                                            newVehicle.Description = lineModel.Description;
                                            newVehicle.DeterminedVehicleValue = lineModel.DeterminedVehicleValue;
                                            newVehicle.IncludesMaintenancePlan = lineModel.IncludesMaintenancePlan;
                                            // A missing status becomes A, the same fallback the
                                            // payslip vehicle lines use below.
                                            newVehicle.Status = !string.IsNullOrEmpty(lineModel.Status) ? lineModel.Status : "A";
                                            newVehicle.EmployeePayment = lineModel.EmployeePayment;
                                            newVehicle.VatAmount = lineModel.VatAmount;
                                            // Every vehicle created here gets RecurrenceTypeID 1,
                                            // whatever the request holds.
                                            newVehicle.RecurrenceTypeID = 1;


                                            //Only One Vehicle can set to Default in FBRightOfUseVehicleList
                                            newVehicle.DefaultInd = lineModel.Default;
                                            // When the line is the default, every default flag in
                                            // the definition's vehicle list is cleared, which
                                            // keeps one default per list. The clearing also
                                            // reaches the new record if it is in that list, so its
                                            // flag is set again afterwards.
                                            if (lineModel.Default == true)
                                            {
                                                var vehicles = employeeVehicles.Where(x => x.DefaultInd == true);
                                                foreach (FBRightOfUseVehicle vh in vehicles)
                                                    vh.DefaultInd = false;

                                                newVehicle.DefaultInd = lineModel.Default;
                                            }
                                            
                                            // The vehicle is saved on its own before the payslips
                                            // are walked, and only when IsSavable allows it.
                                            if (newVehicle.IsSavable)
                                            {
                                                newVehicle.Save();
                                            }

                                            // Traverse payslips for selected payrun
                                            foreach (var ps in employeeUber.GetPayslips())
                                            {
                                                PayRun payRun = StaticCSLAObjects.PayrunParametersNOSECURITY.GetByKey(ps.PayRunID);

                                                // Check if the Payslip belongs to Payrun Def which we are updating
                                                if (payRun.PayRunDefID == lineModel.PayRunDefinitonID)
                                                {
                                                    // Check if PayrollDefinition exists in the employee
                                                    var payslipBenefitLine = ps.GetPayslipFringeBenefitLineItems().GetByEmpDefIDGen(((IEmpDefLineRO)employeeFringeBenefit).EmpDefID);
                                                    // The payslip's fringe benefit line is matched by
                                                    // the employee definition ID. A payslip without that
                                                    // line is passed over, and the walk goes on to the
                                                    // next payslip.
                                                    if (payslipBenefitLine != null)
                                                    {
                                                        // The saved vehicle is found again by its
                                                        // definition, description and value, because the new
                                                        // record has no ID to match on here. It is the last
                                                        // match, as the new record is added after older alike ones.
                                                        var savedVehicle = employeeVehicles.LastOrDefault(x => x.EmpFringeBenefitDefID == payslipBenefitLine.EmpDefID && x.Description == lineModel.Description && x.DeterminedVehicleValue == lineModel.DeterminedVehicleValue);

                                                        // The vehicle lines of that benefit line are reached
                                                        // through the concrete PayslipFringeBenefitLine
                                                        // type.
                                                        var payslipVehicleLines = ((PayslipFringeBenefitLine)payslipBenefitLine).FBRightOfUseVehicleLineItems;

                                                        foreach (FBRightOfUseVehicleLine vehicleLine in payslipVehicleLines)
                                                        {
                                                            // Only lines with an ID below zero that are not yet
                                                            // tied to a payslip benefit line are filled. Each
                                                            // such line is pointed at the saved vehicle and
                                                            // given the request's values, while other lines keep
                                                            // theirs.
                                                            if (vehicleLine.FBRightOfUseVehicleLineID < 0 && (vehicleLine.PayslipFringeBenefitLineID<=0))
                                                            {
                                                                vehicleLine.FBRightOfUseVehicleID = savedVehicle.FBRightOfUseVehicleID;
                                                                vehicleLine.PayslipFringeBenefitLineID = payslipBenefitLine.PayslipLineID;
                                                                vehicleLine.DeterminedVehicleValue = lineModel.DeterminedVehicleValue;
                                                                // Indexer is fixed at 1 and RecurrenceCount at 0 for
                                                                // every line filled here.
                                                                vehicleLine.Indexer = 1;
                                                                vehicleLine.IncludesMaintenancePlan = lineModel.IncludesMaintenancePlan;
                                                                vehicleLine.Status = !string.IsNullOrEmpty(lineModel.Status) ? lineModel.Status : "A";
                                                                vehicleLine.EmployeePayment = lineModel.EmployeePayment;
                                                                vehicleLine.VatAmount = lineModel.VatAmount;
                                                                vehicleLine.RecurrenceCount = 0;

                                                                //Only One Vehicle can set to Default in FBRightOfUseVehicleLineList
                                                                vehicleLine.DefaultInd = lineModel.Default;
                                                            }

                                                            // Only One Vehicle can set to Default in FBRightOfUseVehicleLineList: the new vehicle's line
                                                            if (lineModel.Default == true && vehicleLine.FBRightOfUseVehicleID == savedVehicle.FBRightOfUseVehicleID)
                                                            {
                                                                // All default flags on the payslip's vehicle lines
                                                                // are cleared, this line's included, and then set
                                                                // again on this line alone. Example: lines for
                                                                // vehicles 4 and 9 are flagged default, and new
                                                                // vehicle 9 is the default; afterwards only the line
                                                                // for 9 keeps the flag.
                                                                var vehicleLines = payslipVehicleLines.Where(x => x.DefaultInd == true);
                                                                foreach (FBRightOfUseVehicleLine vh in vehicleLines)
                                                                    vh.DefaultInd = false;

                                                                vehicleLine.DefaultInd = lineModel.Default;

                                                            }
                                                        }

                                                        // One success result is recorded per added vehicle,
                                                        // and only when a payslip benefit line was found for
                                                        // it.
                                                        ResultModel res = new ResultModel();
                                                        res.Success = true;
                                                        res.Message = "Motor Vehicle '" + lineModel.Description + "' saved sucessfully";

                                                        resultList.Add(res);
                                                        // Leaving the payslip loop here means only the first
                                                        // matching payslip that carries the benefit line has
                                                        // its vehicle lines filled.
                                                        break;
                                                    }

                                                }
                                            }

                                            // The employee is saved once per added vehicle after
                                            // the payslip walk, whether or not a payslip was
                                            // updated.
                                            employeeUber.Save();

                                        }

                                    }
                                    else
                                    {
                                        // The employee has the payroll definition, but its fringe
                                        // benefit type is not MOTVEH. The line fails and no
                                        // vehicle is added.
                                        AddBusinessRuleToResult(result, "PayrollDefinitionCode", "Payroll Definition Code", RuleSeverity.Error,
                                                     "Payroll Definition " + lineModel.PayrollDefinitionCode + " is not linked to Fringe Benefit Type '" + fringeBenefitType.Code + " ' - Please change the type to (MOTVEH - Use of Motor Vehicle)");

                                        result.Success = false;
                                        resultList.Add(result);
                                    }

                                }
                                else
                                {
                                    // The payroll definition is linked to the pay run, but the
                                    // employee has no fringe benefit definition with that ID under
                                    // this payslip definition.
                                    AddBusinessRuleToResult(result, "PayrollDefinitionCode", "Payroll Definition Code", RuleSeverity.Error,
                                                    "Payroll Definition " + lineModel.PayrollDefinitionCode + " does not exist for this employee or is not linked");

                                    result.Success = false;
                                    resultList.Add(result);
                                }

                            }
                            else
                            {
                                // Either the payroll definition code is not among the pay run's
                                // fringe benefit relations, or the line type is not
                                // FringeBenefitDef.
                                AddBusinessRuleToResult(result, "PayrollDefinitionCode", "Payroll Definition Code", RuleSeverity.Error,
                                                    "Payroll Definition " + lineModel.PayrollDefinitionCode + " does not exist for this employee or is not linked");

                                result.Success = false;
                                resultList.Add(result);
                            }
                        }

                        _result = null;

                    }

                }


            }

            // The list holds one entry per success and one per failure append. It can come back
            // empty, for example when no line's pay run has a payslip definition on the employee.
            return resultList;
        }

        /// <summary>
        /// Changes existing vehicle records chosen by FBRightofUseVehicleId and carries the new
        /// values onto that vehicle's line on every payslip of the pay run. The employee is
        /// recalculated and saved after each payslip line updated. The request checks, lookups and
        /// failure handling follow CreateMotorVehicleFringeBenefitAsync. Unlike create, a line for
        /// which the existence check returns true gets an error here.
        /// </summary>
        public async Task<List<IResultModel>> UpdateMotorVehicleFringeBenefitAsync(string jSonModel)
        {
            ResultModel result = new ResultModel();
            var resultList = new List<IResultModel>();
            var useOfMotorVehicleModelList = new List<UseOfMotorVehicleModel>();

            var model = await ResolveJSonStringToModel<UseOfMotorVehicleModel>(jSonModel, result);

            if (!result.Success)
            {
                resultList.Add(result);
                return resultList;
            }

            EmployeeManager empmanager = SetupEmployeeManager(model.EmployeeID);

            EmployeeUber employeeUber = empmanager.GetActiveEmployeeUber() as EmployeeUber;

            if (empmanager == null || employeeUber == null)
            {
                result.Success = false;
                result.Message = "Could not load the employee manager.";

                resultList.Add(result);
                return resultList;
            }

            if (ValidateDefaultLines(model.MotorVehicleLines) == true)
            {
                result.Success = false;
                result.Message = "Could not add vehicle details. Only one Motor Vehicle detail can be set as default";
                resultList.Add(result);
                return resultList;
            }

            if (isEmptyDescriptionLines(model.MotorVehicleLines) == true)
            {
                result.Success = false;
                result.Message = "Could not add vehicle details. Vehicle description is required, Please check and correct vehicle details";
                resultList.Add(result);
                return resultList;
            }

            foreach (var lineModel in model.MotorVehicleLines)
            {
                if(lineModel != null)
                    useOfMotorVehicleModelList.Add(model);

                // Same pay run definition lookup as in create: quotes are doubled, the first match
                // is taken, and its ID is written back on the line.
                var payRunDefs = PayRunDefList.GetPayRunDefList($"CompanyRuleID = {employeeUber.CompanyRuleID} and code = '{lineModel.PayRunDefinitionCode?.Replace("'", "''")}'", "");
                lineModel.PayRunDefinitonID = payRunDefs[0].PayRunDefID;

                // Traverse through the PayrunDefinitions
                foreach (var psDef in employeeUber.GetPayslipDefinitions())
                {
                    if (psDef.PayRunDefID == lineModel.PayRunDefinitonID)
                    {
                        //Find pay run def for this
                        if (CheckPayRunStatus(psDef.PayRunDefID, lineModel.PayRunDefinitionCode, result) == false)
                        {
                            // A closed pay run appends the shared result and skips to the next
                            // payslip definition.
                            resultList.Add(result);
                            continue;
                        }

                        ResultModel _result = null;

                        var psDefline = new PayslipDefLineModel();
                        psDefline.PayRunDefinitionCode = lineModel.PayRunDefinitionCode;
                        psDefline.PayRunDefinitionID = lineModel.PayRunDefinitonID;
                        psDefline.PayrollDefinitionCode = lineModel.PayrollDefinitionCode;
                        psDefline.PayrollDefinitionID = lineModel.PayrollDefinitionID;


                        // Check if fringeBenefit exists in the employee
                        if (!CheckIfPayDefPayrollDefinitionExist(employeeUber, lineModel.PayRunDefinitonID, lineModel.PayRunDefinitionCode, psDefline, _result))
                        {
                            // Only lines whose payroll definition code is among the pay run's
                            // fringe benefit relations, with line type FringeBenefitDef, go on.
                            if(isPayrollDefinationAvalableforPayrun(payRunDefs[0], lineModel.PayrollDefinitionCode, (LineType)lineModel.LineType, result))
                            {
                                var employeeFringeBenefit = psDef.GetEmpFringeBenefitDef().GetEmpDefByDefID(lineModel.PayrollDefinitionID);
                                if (employeeFringeBenefit != null)
                                {
                                    // Get FringeBenefitType and FringeBenefitDef
                                    FringeBenefitType fringeBenefitType = FringeBenefitTypeList.GetFringeBenefitTypeList().FirstOrDefault(x => x.Code == "MOTVEH");
                                    // Same MOTVEH check as in create, but here a definition of
                                    // another type leaves the line without any result.
                                    FringeBenefitDef fringeBenefitDef = FringeBenefitDefList.GetFringeBenefitDefList().FirstOrDefault(x => x.FringeBenefitDefID == employeeFringeBenefit.DefID);

                                    // Check if fringeBenefitDef and fringeBenefitType are of same type Motor vehicle
                                    if (fringeBenefitDef.FringeBenefitTypeID == fringeBenefitType.FringeBenefitTypeID)
                                    {

                                        var employeeVehicles = ((EmpFringeBenefitDef)employeeFringeBenefit).FBRightOfUseVehicleItems;

                                        List<MotorVehicleLineModel> MotorVehicleModelList = new List<MotorVehicleLineModel>();

                                        // An update needs a positive vehicle ID. Zero or less is
                                        // refused with an error rather than treated as a new
                                        // vehicle.
                                        if (lineModel.FBRightofUseVehicleId > 0)
                                        {
                                            var existVehicle = employeeVehicles.FirstOrDefault(x => x.FBRightOfUseVehicleID == lineModel.FBRightofUseVehicleId);
                                            if (existVehicle != null)
                                            {
                                                // Default is always taken from the request.
                                                // Description and Status change only when the
                                                // request gives a non-empty value.
                                                existVehicle.DefaultInd = lineModel.Default;
                                                existVehicle.Description = !string.IsNullOrEmpty(lineModel.Description) ? lineModel.Description : existVehicle.Description;
                                                // Amounts change only when the request sends a
                                                // non-zero value, so an amount cannot be set to zero
                                                // here. Example: with a stored value of 250000, a
                                                // request of 0.00 keeps 250000, while 260000 stores
                                                // 260000. VatAmount and EmployeePayment follow the
                                                // same rule; IncludesMaintenancePlan is always
                                                // overwritten.
                                                existVehicle.DeterminedVehicleValue = lineModel.DeterminedVehicleValue != 0.00m ? lineModel.DeterminedVehicleValue : existVehicle.DeterminedVehicleValue;
                                                existVehicle.IncludesMaintenancePlan = lineModel.IncludesMaintenancePlan;
                                                existVehicle.Status = !string.IsNullOrEmpty(lineModel.Status) ? lineModel.Status : existVehicle.Status;
                                                existVehicle.VatAmount = lineModel.VatAmount != 0.00m ? lineModel.VatAmount : existVehicle.VatAmount;
                                                existVehicle.EmployeePayment = lineModel.EmployeePayment != 0.00m ? lineModel.EmployeePayment : existVehicle.EmployeePayment;

                                                //Only One Vehicle can set to Default in FBRightOfUseVehicleList
                                                if (lineModel.Default == true)
                                                {
                                                    // As in create, all defaults in the vehicle list are
                                                    // cleared, the updated record's too if it is in the
                                                    // list, and then set again on the updated record,
                                                    // leaving one default.
                                                    var vehicles = employeeVehicles.Where(x => x.DefaultInd == true);
                                                    foreach (FBRightOfUseVehicle vh in vehicles)
                                                        vh.DefaultInd = false;

                                                    existVehicle.DefaultInd = lineModel.Default;

                                                }


                                                // Payslip lines are updated only after the record is
                                                // saved. When IsSavable is false, nothing is saved,
                                                // no payslip is updated and the line gets no result.
                                                if (existVehicle.IsSavable)
                                                {
                                                    existVehicle.Save();

                                                    // Traverse payslips for selected payrun
                                                    foreach (var ps in employeeUber.GetPayslips())
                                                    {
                                                        // Every payslip of the line's pay run definition is
                                                        // handled, unlike create, which stops at the first.
                                                        PayRun payRun = StaticCSLAObjects.PayrunParametersNOSECURITY.GetByKey(ps.PayRunID);

                                                        // Check if the Payslip belongs to Payrun Def which we are updating
                                                        if (payRun.PayRunDefID == lineModel.PayRunDefinitonID)
                                                        {
                                                            // Check if PayrollDefinition exists in the employee
                                                            var payslipBenefitLine = ps.GetPayslipFringeBenefitLineItems().GetByEmpDefIDGen(((IEmpDefLineRO  )employeeFringeBenefit).EmpDefID);
                                                            // Payslips without the fringe benefit line for this
                                                            // employee definition are passed over.
                                                            if (payslipBenefitLine != null)
                                                            {
                                                                var payslipVehicleLines = ((PayslipFringeBenefitLine)payslipBenefitLine).FBRightOfUseVehicleLineItems;

                                                                // The payslip vehicle line is matched by the vehicle
                                                                // ID from the request. A payslip with no line for
                                                                // that vehicle is passed over without a result.
                                                                FBRightOfUseVehicleLine existVehicleLine = payslipVehicleLines.FirstOrDefault(x => x.FBRightOfUseVehicleID == lineModel.FBRightofUseVehicleId);

                                                                if (existVehicleLine != null)
                                                                {
                                                                    // The payslip line takes the request's values as
                                                                    // sent, unlike the record above: a zero amount is
                                                                    // written as zero, and a missing status becomes A
                                                                    // instead of keeping the old one. Example: a request
                                                                    // value of 0.00 with 250000 stored leaves the record
                                                                    // at 250000 but sets this line to 0.00.
                                                                    existVehicleLine.DeterminedVehicleValue = lineModel.DeterminedVehicleValue;
                                                                    existVehicleLine.IncludesMaintenancePlan = lineModel.IncludesMaintenancePlan;
                                                                    existVehicleLine.Status = !string.IsNullOrEmpty(lineModel.Status) ? lineModel.Status : "A";
                                                                    existVehicleLine.EmployeePayment = lineModel.EmployeePayment;
                                                                    existVehicleLine.VatAmount = lineModel.VatAmount;

                                                                    // RecurrenceCount is reset to 0 on every update of a
                                                                    // payslip line.
                                                                    existVehicleLine.RecurrenceCount = 0;
                                                                    //Only One Vehicle can set to Default in FBRightOfUseVehicleLineList

                                                                    existVehicleLine.DefaultInd = lineModel.Default;

                                                                    // Only One Vehicle can set to Default in FBRightOfUseVehicleLineList
                                                                    if (lineModel.Default == true)
                                                                    {
                                                                        // If the line is the default, all flags on this
                                                                        // payslip's vehicle lines are cleared and set again
                                                                        // on the updated line, so one line per payslip stays
                                                                        // default.
                                                                        var vehicleLines = payslipVehicleLines.Where(x => x.DefaultInd == true);
                                                                        foreach (FBRightOfUseVehicleLine vh in vehicleLines)
                                                                            vh.DefaultInd = false;

                                                                        existVehicleLine.DefaultInd = lineModel.Default;

                                                                    }
                                                                    // The payslip summary is recalculated through the
                                                                    // global employee manager, not through empmanager,
                                                                    // so it acts on the employee that manager holds as
                                                                    // current. The employee is then saved. Both steps
                                                                    // run once per updated payslip line.
                                                                    VIPGlobalData.EmployeeManager.CalculateCurrentEmployee(ZalsaZo.Backend.TimeTransaction.Library.Reconciliation.ReconciliationCalcs.PayslipSummary);

                                                                    employeeUber.Save();

                                                                    // Each updated payslip adds its own success result,
                                                                    // so one request line can yield several.
                                                                    ResultModel res = new ResultModel();
                                                                    res.Success = true;
                                                                    res.Message = "Motor Vehicle '" + lineModel.Description + "' updated sucessfully";

                                                                    resultList.Add(res);


                                                                }

                                                            }
                                                        }
                                                    }


                                                }

                                            }

                                            else
                                            {
                                                // The ID was given, but no record under this
                                                // definition has it.
                                                AddBusinessRuleToResult(result, "FBRightofUseVehicle", "FBRightofUseVehicle ", RuleSeverity.Error,
                                                                " FBRightofUseVehicleId " + lineModel.FBRightofUseVehicleId.ToString() + " does not exist");

                                                result.Success = false;
                                                resultList.Add(result);
                                            }

                                        }
                                        else
                                        {
                                            // No positive vehicle ID was sent for the line.
                                            AddBusinessRuleToResult(result, "FBRightofUseVehicle", "FBRightofUseVehicle ", RuleSeverity.Error,
                                                            "Please specify FBRightofUseVehicleId to update ");

                                            result.Success = false;
                                            resultList.Add(result);
                                        }

                                    }
                                }

                                else
                                {
                                    // The employee has no fringe benefit definition with the
                                    // line's payroll definition ID under this payslip definition.
                                    AddBusinessRuleToResult(result, "PayrollDefinitionCode", "Payroll Definition Code", RuleSeverity.Error,
                                                    "Payroll Definition " + lineModel.PayrollDefinitionCode + " does not exist for this employee or is not linked");

                                    result.Success = false;
                                    resultList.Add(result);
                                }

                            }
                            else
                            {
                                // Either the code is not among the pay run's fringe benefit
                                // relations, or the line type is not FringeBenefitDef.
                                AddBusinessRuleToResult(result, "PayrollDefinitionCode", "Payroll Definition Code", RuleSeverity.Error,
                                                    "Payroll Definition " + lineModel.PayrollDefinitionCode + " does not exist for this employee or is not linked");

                                result.Success = false;
                                resultList.Add(result);
                            }

                        }
                        else
                        {
                            // Reached when the existence check returns true. The line is then
                            // refused with the same not-linked message.
                            AddBusinessRuleToResult(result, "PayrollDefinitionCode", "Payroll Definition Code", RuleSeverity.Error,
                                                    "Payroll Definition " + lineModel.PayrollDefinitionCode + " does not exist for this employee or is not linked");

                            result.Success = false;
                            resultList.Add(result);
                        }

                        _result = null;

                    }

                }


            }

            // As in create, the list may be empty when no line reaches a payslip definition, a
            // payslip line or a savable record.
            return resultList;
        }

        /// <summary>
        /// Reads vehicle records for each request line and returns them as MotorVehicleDefViewModel
        /// lists, one result per matched payslip definition carrying its list in Data. A positive
        /// FBRightofUseVehicleId returns that one record; otherwise every record under the
        /// definition is returned. It walks the same pay run, open-run and type checks as create
        /// and update, so reading also needs an open pay run, but it skips their default and
        /// description checks and saves nothing.
        /// </summary>
        public async Task<List<IResultModel>> GetMotorVehicleFringeBenefitAsync(string jSonModel)
        {
            ResultModel result = new ResultModel();
            var resultList = new List<IResultModel>();
            var useOfMotorVehicleModelList = new List<UseOfMotorVehicleModel>();

            var model = await ResolveJSonStringToModel<UseOfMotorVehicleModel>(jSonModel, result);

            if (!result.Success)
            {
                resultList.Add(result);
                return resultList;
            }

            EmployeeManager empmanager = SetupEmployeeManager(model.EmployeeID);

            EmployeeUber employeeUber = empmanager.GetActiveEmployeeUber() as EmployeeUber;

            if (empmanager == null || employeeUber == null)
            {
                result.Success = false;
                result.Message = "Could not load the employee manager.";

                resultList.Add(result);
                return resultList;
            }

            foreach (var lineModel in model.MotorVehicleLines)
            {
                if(lineModel != null)
                    useOfMotorVehicleModelList.Add(model);

                // Same lookup as in create; the first match is taken and its ID written back on
                // the line.
                var payRunDefs = PayRunDefList.GetPayRunDefList($"CompanyRuleID = {employeeUber.CompanyRuleID} and code = '{lineModel.PayRunDefinitionCode?.Replace("'", "''")}'", "");
                lineModel.PayRunDefinitonID = payRunDefs[0].PayRunDefID;

                // Traverse through the PayrunDefinitions
                foreach (var psDef in employeeUber.GetPayslipDefinitions())
                {
                    if (psDef.PayRunDefID == lineModel.PayRunDefinitonID)
                    {
                        //Find pay run def for this
                        if (CheckPayRunStatus(psDef.PayRunDefID, lineModel.PayRunDefinitionCode, result) == false)
                        {
                            // A closed pay run appends the shared result and skips to the next
                            // payslip definition.
                            resultList.Add(result);
                            continue;
                        }

                        ResultModel _result = null;

                        var psDefline = new PayslipDefLineModel();
                        psDefline.PayRunDefinitionCode = lineModel.PayRunDefinitionCode;
                        psDefline.PayRunDefinitionID = lineModel.PayRunDefinitonID;
                        psDefline.PayrollDefinitionCode = lineModel.PayrollDefinitionCode;
                        psDefline.PayrollDefinitionID = lineModel.PayrollDefinitionID;


                        // Check if fringeBenefit exists in the employee
                        if (!CheckIfPayDefPayrollDefinitionExist(employeeUber, lineModel.PayRunDefinitonID, lineModel.PayRunDefinitionCode, psDefline, _result))
                        {
                            // Only codes among the pay run's fringe benefit relations, with line
                            // type FringeBenefitDef, are read.
                            if(isPayrollDefinationAvalableforPayrun(payRunDefs[0], lineModel.PayrollDefinitionCode, (LineType)lineModel.LineType, result))
                            {
                                var employeeFringeBenefit = psDef.GetEmpFringeBenefitDef().GetEmpDefByDefID(lineModel.PayrollDefinitionID);
                                if (employeeFringeBenefit != null)
                                {
                                    // Get FringeBenefitType and FringeBenefitDef
                                    FringeBenefitType fringeBenefitType = FringeBenefitTypeList.GetFringeBenefitTypeList().FirstOrDefault(x => x.Code == "MOTVEH");
                                    // A definition of another fringe benefit type returns nothing
                                    // for the line, without an error.
                                    FringeBenefitDef fringeBenefitDef = FringeBenefitDefList.GetFringeBenefitDefList().FirstOrDefault(x => x.FringeBenefitDefID == employeeFringeBenefit.DefID);

                                    // Check if fringeBenefitDef and fringeBenefitType are of same type Motor vehicle
                                    if (fringeBenefitDef.FringeBenefitTypeID == fringeBenefitType.FringeBenefitTypeID)
                                    {

                                        var employeeVehicles = ((EmpFringeBenefitDef)employeeFringeBenefit).FBRightOfUseVehicleItems;

                                        // A fresh list is built for each payslip definition
                                        // matched, so results from different lines are never
                                        // merged.
                                        List<MotorVehicleDefViewModel> MotorVehicleModelList = new List<MotorVehicleDefViewModel>();
                                        // A null vehicle list leaves MotorVehicleModelList empty,
                                        // so no result is added for it.
                                        if(employeeVehicles != null)
                                        {
                                            
                                            //Child object  FBRightOfUseVehicle found by ID
                                            if (lineModel.FBRightofUseVehicleId > 0)
                                            {
                                                // A positive ID selects one record. Its stored
                                                // fields are copied into the view model, including
                                                // FixedAmount, which the create and update paths
                                                // here never set.
                                                var motorVehicleExist = employeeVehicles.FirstOrDefault(x => x.FBRightOfUseVehicleID == lineModel.FBRightofUseVehicleId);
                                                if (motorVehicleExist != null)
                                                {
                                                    MotorVehicleDefViewModel motorVehicle = new MotorVehicleDefViewModel();

                                                    motorVehicle.Default = motorVehicleExist.DefaultInd;
                                                    motorVehicle.Description = motorVehicleExist.Description;
                                                    motorVehicle.DeterminedVehicleValue = motorVehicleExist.DeterminedVehicleValue;
                                                    motorVehicle.IncludesMaintenancePlan = motorVehicleExist.IncludesMaintenancePlan;
                                                    motorVehicle.Status = motorVehicleExist.Status;
                                                    motorVehicle.VatAmount = motorVehicleExist.VatAmount;
                                                    motorVehicle.EmployeePayment = motorVehicleExist.EmployeePayment;
                                                    motorVehicle.FixedAmount = motorVehicleExist.FixedAmount;
                                                    motorVehicle.FBRightofUseVehicleId = motorVehicleExist.FBRightOfUseVehicleID;

                                                    MotorVehicleModelList.Add(motorVehicle);
                                                }
                                                else
                                                {
                                                    // The ID is not under this definition, so the shared
                                                    // result gets an error and is appended.
                                                    AddBusinessRuleToResult(result, "FBRightofUseVehicleId", "FB Right of Use VehicleId", RuleSeverity.Error,
                                                                    "FB Right of Use VehicleId " + lineModel.FBRightofUseVehicleId.ToString() + " does not exist for this employee ");

                                                    result.Success = false;
                                                    resultList.Add(result);
                                                    
                                                }
                                            }

                                            //Only parent object  FBRightOfUseVehicle found 
                                            else {
                                                // Without an ID, every record under the definition
                                                // is listed, whatever its Status or Default flag.
                                                foreach (var item in employeeVehicles)
                                                {
                                                    MotorVehicleDefViewModel motorVehicle = new MotorVehicleDefViewModel();


                                                    motorVehicle.Default = item.DefaultInd;
                                                    motorVehicle.Description = item.Description;
                                                    motorVehicle.DeterminedVehicleValue = item.DeterminedVehicleValue;
                                                    motorVehicle.IncludesMaintenancePlan = item.IncludesMaintenancePlan;
                                                    motorVehicle.Status = item.Status;
                                                    motorVehicle.VatAmount = item.VatAmount;
                                                    motorVehicle.EmployeePayment = item.EmployeePayment;
                                                    motorVehicle.FixedAmount = item.FixedAmount;
                                                    motorVehicle.FBRightofUseVehicleId = item.FBRightOfUseVehicleID;

                                                    MotorVehicleModelList.Add(motorVehicle);
                                                }
                                            }
                                          
                                        }

                                        // A line that found no records adds nothing, so an
                                        // employee without vehicles gets no entry for it rather
                                        // than an error.
                                        if (MotorVehicleModelList.Count > 0)
                                        {
                                            // Each line gets a result of its own holding its list.
                                            ResultModel lineResult = new ResultModel();
                                            lineResult.Data = MotorVehicleModelList;
                                            lineResult.Success = true;

                                            resultList.Add(lineResult);
                                        }
                                    }
                                }

                                else
                                {
                                    // The employee lacks a fringe benefit definition with the
                                    // line's payroll definition ID here.
                                    AddBusinessRuleToResult(result, "PayrollDefinitionCode", "Payroll Definition Code", RuleSeverity.Error,
                                                    "Payroll Definition " + lineModel.PayrollDefinitionCode + " does not exist for this employee or is not linked");

                                    result.Success = false;
                                    resultList.Add(result);
                                }
                            
                            }
                            else
                            {
                                // Either the code is not linked to the pay run, or the line type
                                // is not FringeBenefitDef.
                                AddBusinessRuleToResult(result, "PayrollDefinitionCode", "Payroll Definition Code", RuleSeverity.Error,
                                                    "Payroll Definition " + lineModel.PayrollDefinitionCode + " does not exist for this employee or is not linked");

                                result.Success = false;
                                resultList.Add(result);
                            }
                        }

                        _result = null;

                    }

                }


            }

            // Holds one data result per matched line with records, plus any appended failures.
            return resultList;
        }

        /// <summary>
        /// Answers whether the pay run of a pay run definition is open in the company's active pay
        /// period, and records an error on result when it is not. The answer per definition ID is
        /// kept in payRunList, so only the first call for an ID looks anything up; later calls
        /// reuse it, even with a different payRun argument. Example: the first call for definition
        /// 12 finds its run with PayRunStatus 0, stores true and returns true; a later call for 12
        /// returns true at once.
        /// </summary>
        protected bool CheckPayRunStatus(int payRunDefID, string payRunDefCode, ResultModel result, IPayRun payRun = null)
        {
            bool open = true;

            if (payRunList.ContainsKey(payRunDefID))
            {
                open = payRunList[payRunDefID];
            }
            else
            {

                // With no payRun given, the runs of the active pay period are searched for the
                // first one with this definition ID.
                if (payRun == null)
                {
                    var pp = StaticCSLAObjects.PayPeriodGenParameterNOSECURITY.GetByKey(VIPGlobalData.GlobalCompanyData.ActivePeriodID);
                    if (pp == null)
                    {
                        // When the active period cannot be read, false is returned with no error
                        // on result and nothing cached, so the next call tries again.
                        return false;
                    }

                    foreach (IPayRun pr in pp.GetPayRunItems())
                    {
                        if (pr.PayRunDefID == payRunDefID)
                        {
                            payRun = pr;
                            break;
                        }
                    }
                }
                // Open means a run was found and its PayRunStatus is 0. Any other status, or no
                // run in the period, counts as closed.
                if (payRun == null || payRun.PayRunStatus != 0)
                    open = false;

                // Closed answers are cached too, so this factory object keeps seeing such a run as
                // closed even if it is reopened later.
                payRunList.Add(payRunDefID, open);
            }


            if (open == false)
            {

                // The error names the code given by the caller, not the ID.
                AddBusinessRuleToResult(result, "PayRunDefinitionCode", "Pay Run Definition Code", RuleSeverity.Error,
                                                     "The pay run " + payRunDefCode + " is not Open.  No input is allowed.");

                return false;
            }
            // Reached only when open is true.
            return open;
        }

        /// <summary>
        /// Returns true only when payDef's line type is FringeBenefitDef and some payslip
        /// definition of the employee has a fringe benefit definition whose DefID equals
        /// payDef.PayrollDefinitionID; every other case returns false. If the employee has no
        /// payslip definition for payrunDefID, a warning is added to result first.
        /// </summary>
        protected bool CheckIfPayDefPayrollDefinitionExist(EmployeeUber employee, int payrunDefID, string payrunDefCode, PayslipDefLineModel payDef, ResultModel result)
        {

            // Only the existence of a payslip definition for the pay run is checked here. The
            // search below then runs over all of the employee's payslip definitions, not just this
            // one.
            var psdef = employee.GetPayslipDefinitions().GetByPayRunDefID(payrunDefID);

            if (psdef == null)
            {
                AddBusinessRuleToResult(result, "PayrunDefinitionCode", "Pay Run Definition Code", RuleSeverity.Warning,
                    "Pay Run Definition " + payrunDefCode + " does not exist for this employee");
                return false;
            }


            switch ((LineType)payDef.LineType)
            {

                case LineType.FringeBenefitDef:


                    // Any payslip definition's fringe benefit items count, so a definition held
                    // under another pay run also makes this true.
                    foreach (var payslipDef in employee.GetPayslipDefinitions())
                    {
                        foreach (var m in payslipDef.EmpFringeBenefitDefItems)
                        {
                            // The first match returns at once.
                            if (m.DefID == payDef.PayrollDefinitionID)
                            {
                                return true;
                            }
                        }
                    }


                    break;


                // Other line types are not searched and give false.
                default:

                    break;
            }
            return false;
        }

        /// <summary>
        /// Tells whether a payroll definition code is related to a pay run definition. Only
        /// FringeBenefitDef lines are checked, by comparing the code with each fringe benefit
        /// relation of the pay run definition; other line types always give false.
        /// </summary>
        protected bool isPayrollDefinationAvalableforPayrun(PayRunDef payRunDef, string PayrollDefinitionCode,LineType PayrollLineType, ResultModel result)
        {
            bool isExist = false;

            switch (PayrollLineType)
            {

                case LineType.FringeBenefitDef:

                    foreach (PayRunDefFBDefRel fr in payRunDef.PayRunDefFBDefRelItems)
                    {
                        // The comparison uses string ==, which is exact and case-sensitive, and
                        // the first match ends the search.
                        if (fr.Code == PayrollDefinitionCode)
                        {
                            isExist = true;
                            break;
                        }
 
                    }


                    break;


                default:

                    break;
               
            }
        

            return isExist;
        }

        /// <summary>
        /// Fills the model's IDs from its codes: the company from CompanyCode, the employee from
        /// EmployeeCode and company, and per line the pay run definition and, when not given, the
        /// payroll definition. An ID already supplied must agree with the one its code resolves to;
        /// otherwise a business rule error is added and the supplied ID is kept. A zero ID takes
        /// the resolved value when that is positive.
        /// </summary>
        protected override void ResolveCodesToIDs(IResultModel result, object model)
        {
            var motorVehicleModel = model as UseOfMotorVehicleModel;

            // Any other model type fails the result with a message and resolves nothing.
            if (motorVehicleModel == null)
            {
                result.Success = false;
                result.Message = "Could not read the Object Supplied.";
                return;
            }


       
            //2. Company
            var companyID = ResolveCachableIDfromCode(result, "CompanyList", "CompanyID", "CompanyCode", motorVehicleModel.CompanyCode);

            // Example: with CompanyID 0 in the request and the code resolving to 5, CompanyID
            // becomes 5. With CompanyID 7 and the code resolving to 5, an error is added and 7 is
            // kept.
            if (motorVehicleModel.CompanyID > 0 && motorVehicleModel.CompanyID != companyID)
                AddBusinessRuleToResult(result, "CompanyID", "Company ID", RuleSeverity.Error, $"Invalid Company ID.");
            else if (companyID > 0)
                motorVehicleModel.CompanyID = companyID;

            // 3.Employee
            var empID = ResolveEmployeeIDFromCodeAndCompanyRule(result, motorVehicleModel.EmployeeCode, motorVehicleModel.CompanyCode);

            // The employee is resolved from EmployeeCode within the company given by CompanyCode,
            // with the same agree-or-fill rule.
            if (motorVehicleModel.EmployeeID > 0 && motorVehicleModel.EmployeeID != empID)
                AddBusinessRuleToResult(result, "EmployeeID", "Employee ID", RuleSeverity.Error, $"Invalid Employee ID.");
            else if (empID > 0)
                motorVehicleModel.EmployeeID = empID;

         
            // 7. MotorVehicle                
            foreach (var motorVehicleLine in motorVehicleModel.MotorVehicleLines)
            {
                // 6. PayrunDefinitionID
                var payrunDefinitionID = ResolveCachableIDfromCode(result, "PayRunDefList", "PayRunDefID", "Code", motorVehicleLine.PayRunDefinitionCode, RuleSeverity.Error, true, motorVehicleModel.CompanyID);


                // The pay run definition is resolved by Code within the company ID settled above,
                // so the company step must run first.
                if (motorVehicleLine.PayRunDefinitonID > 0 && motorVehicleLine.PayRunDefinitonID != payrunDefinitionID)
                    AddBusinessRuleToResult(result, "PayRunDefinitionID", "Pay Run Definition code", RuleSeverity.Error, $" Invalid Pay Run Definition code {motorVehicleLine.PayRunDefinitionCode}");
                else if (payrunDefinitionID > 0)
                    motorVehicleLine.PayRunDefinitonID = payrunDefinitionID;

                // 7. PayrollDefinition
                if (motorVehicleLine.PayrollDefinitionID == 0)
                {
                    // The payroll definition is resolved only when no ID was supplied. For
                    // FringeBenefitDef lines, the lookup goes to FringeBenefitDefList by Code,
                    // scoped to the company.
                    string lineType = string.Empty;
                    switch ((LineType)motorVehicleLine.LineType)
                    {
                        case LineType.FringeBenefitDef:

                            lineType = "FringeBenefitDef";
                            break;

                        default:
                            break;
                    }
                    if (motorVehicleLine.LineType == (int)LineType.FringeBenefitDef)
                        motorVehicleLine.PayrollDefinitionID = ResolveCachableIDfromCode(result, lineType + "List", lineType + "ID", "Code", motorVehicleLine.PayrollDefinitionCode, RuleSeverity.Error, true, motorVehicleModel.CompanyID);
                    else
                        motorVehicleLine.PayrollDefinitionID = ResolveCachableIDfromCode(result, lineType + "List", lineType + "ID", "DefCode", motorVehicleLine.PayrollDefinitionCode, RuleSeverity.Error, true, motorVehicleModel.CompanyID);


                    // A payroll definition ID still at zero or below after resolving adds an error
                    // naming the code.
                    if (motorVehicleLine.PayrollDefinitionID <= 0)
                        AddBusinessRuleToResult(result, "PayrollDefinition", "Payroll Definition Code", RuleSeverity.Error, $" Invalid Payroll Definition code {motorVehicleLine.PayrollDefinitionCode}. Please check if LineType and PayrollDefinitionCode are linked");


                }



            }
        }

        /// <summary>
        /// Returns true when the request is invalid: when, for any pay run of the active pay
        /// period, more than one line with that run's pay run definition ID is marked Default. It
        /// compares PayRunDefinitonID, so the IDs must already be on the lines; the callers' loops
        /// set them only after this runs. Lines for definitions with no run in the active period
        /// are not counted.
        /// </summary>
        protected bool ValidateDefaultLines(List<MotorVehicleLineModel> motorVehicleLines)
        {
            bool hasSeveralDefaults = false;

            // The active period is taken from the global company data, the same one
            // CheckPayRunStatus uses.
            var payPeriodGen = StaticCSLAObjects.PayPeriodGenParameterNOSECURITY.GetByKey(VIPGlobalData.GlobalCompanyData.ActivePeriodID);

            foreach (IPayRun item in payPeriodGen.GetPayRunItems())
            {
                int i = 0;
                var collections = motorVehicleLines.Where(x => x.PayRunDefinitonID == item.PayRunDefID);
                foreach (MotorVehicleLineModel mvdModel in collections)
                {
                    if (mvdModel.Default)
                        i++;
                }
                // Example: two default lines for definition 3 give a count of 2, and the search
                // stops with true. One default line each for definitions 3 and 4 gives counts of 1
                // and 1, so the result is false.
                if (i > 1)
                {
                    hasSeveralDefaults = true;
                    break;
                }



            }

            return hasSeveralDefaults;
        }

        protected bool isEmptyDescriptionLines(List<MotorVehicleLineModel> motorVehicleLines)
        {
            bool hasEmptyDescription = false;

            foreach (MotorVehicleLineModel mvdModel in motorVehicleLines)
            {
                if (string.IsNullOrEmpty(mvdModel.Description))
                    hasEmptyDescription = true;
            }

            // True if at least one line has a null or empty Description; all lines are scanned
            // even after a hit.
            return hasEmptyDescription;
        }

        

        private void ForceInitialCalc()
        {
            try
            {
                Employee emp = VIPGlobalData.EmployeeManager.GetEmployee();
                // clear out the old stats as soon after load as possible if we are in logging mode
                if (VIPGlobalData.CalcLoggingMode)
                {
                    VIP.Base.BaseCsla.CalculationEngine.Engine.ResetCalculationStats();
                }

                VIPGlobalData.EmployeeManager.CalculateCurrentEmployee(ZalsaZo.Backend.TimeTransaction.Library.Reconciliation.ReconciliationCalcs.PayslipSummary);
            }
            catch
            {
                // depends on the situation
            }

        }
        
    }
}

// Stand-in for the ERP framework (VIP.BaseInterfaces.BusinessLogic.Base): the payroll business-logic interfaces and
// the payroll line types, written from their callers.
namespace VIP.BaseInterfaces.BusinessLogic.Base
{
    /// <summary>A pay run as the payroll logic reads it.</summary>
    public interface IPayRun
    {
        int PayRunDefID { get; }
        /// <summary>0 is open.</summary>
        int PayRunStatus { get; }
    }

    /// <summary>A definition on an employee (read-only view): its own ID and the company definition it uses.</summary>
    public interface IEmpDefLineRO
    {
        int EmpDefID { get; }
        int DefID { get; }
    }

    /// <summary>The kinds of payroll definition a payslip line can come from.</summary>
    public enum LineType
    {
        FringeBenefitDef = 5
    }
}

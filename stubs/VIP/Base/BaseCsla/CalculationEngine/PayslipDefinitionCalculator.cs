// Stand-in for the ERP framework (VIP.Base.BaseCsla.CalculationEngine): the payslip definition calculator; the project
// only declares a field of this type, written from its callers.
namespace VIP.Base.BaseCsla.CalculationEngine
{
    public class PayslipDefinitionCalculator
    {
    }
}

// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): employees' tax set-ups, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class EmployeeTaxList : VIPBusinessListBase<EmployeeTaxList, EmployeeTax>
    {
    }
}

// Stand-in for the ERP framework (VIP.Base.BaseBO.EmployeeTransaction): an employee's qualification record, written from its callers.
using System.Threading.Tasks;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.EmployeeTransaction
{
    public class EmployeeQualification : VIPBusinessBase<EmployeeQualification>
    {
        public int GenEntityID { get => Get<int>(); set => Set(value); }

        public static Task<EmployeeQualification> GetItemByKeyAsync(int employeeQualificationID) => FetchAsync(employeeQualificationID);
    }
}

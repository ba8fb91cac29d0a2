// Stand-in for the ERP framework (VIP.Base.BaseBO.EmployeeTransaction): an employee's training record, written from its callers.
using System.Threading.Tasks;
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.EmployeeTransaction
{
    public class EmployeeTraining : VIPBusinessBase<EmployeeTraining>
    {
        public int GenEntityID { get => Get<int>(); set => Set(value); }

        public static Task<EmployeeTraining> GetItemByKeyAsync(int employeeTrainingID) => FetchAsync(employeeTrainingID);
    }
}

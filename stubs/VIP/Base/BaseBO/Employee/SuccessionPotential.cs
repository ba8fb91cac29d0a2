// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the SuccessionPotential business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class SuccessionPotential : VIPBusinessBase<SuccessionPotential>
    {
        public int SuccessionPotentialID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
    }
}

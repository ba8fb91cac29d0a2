// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the Competency business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class Competency : VIPBusinessBase<Competency>
    {
        public int CompetencyID { get => Get<int>(); set => Set(value); }
        public string Code { get => Get<string>(); set => Set(value); }
    }
}

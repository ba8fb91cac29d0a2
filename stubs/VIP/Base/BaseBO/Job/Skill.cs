// Stand-in for the ERP framework (VIP.Base.BaseBO.Job): the Skill business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Job
{
    public class Skill : VIPBusinessBase<Skill>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");
    }
}

// Stand-in for the ERP framework (VIP.Base.BaseBO.Employee): the social security fund type lookup, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.Employee
{
    public class SocialSecurityFundType : VIPBusinessBase<SocialSecurityFundType>
    {
        public string Code { get => Get<string>(); set => Set(value); }
        public static SocialSecurityFundType GetSocialSecurityFundType(int id) => Fetch(id);
    }
}

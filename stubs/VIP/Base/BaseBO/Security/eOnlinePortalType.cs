// Stand-in for the ERP framework (VIP.Base.BaseBO.Security): the online portal types, written from their callers.
namespace VIP.Base.BaseBO.Security
{
    /// <summary>Self service, HR and management portals; SelfService is Self.</summary>
    public enum eOnlinePortalType
    {
        Self = 0,
        SelfService = Self,
        HR = 1,
        Management = 2,
    }
}

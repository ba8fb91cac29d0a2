// Stand-in for the ERP framework (VIP.Base.BaseBO.API): the API header type business object, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.API
{
    /// <summary>A kind of API header (ENTITY, JOBGRADE, GENERICGET, ...), found by its Code.</summary>
    public class APIHeaderType : VIPBusinessBase<APIHeaderType>
    {
        public static readonly VIPPropertyInfo<string> CodeProperty = new VIPPropertyInfo<string>("Code");

    }
}

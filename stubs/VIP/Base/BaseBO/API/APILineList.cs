// Stand-in for the ERP framework (VIP.Base.BaseBO.API): the lines of an API header, written from its callers.
using VIP.Base.BaseCsla;

namespace VIP.Base.BaseBO.API
{
    public class APILineList : VIPBusinessListBase<APILineList, APILine>
    {
        public static APILineList NewAPILineList() => new APILineList();
        public APILine AddNewRec() => AddNew();
    }
}

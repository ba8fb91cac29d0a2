// Stand-in for the ERP framework (VIP.Base.BaseBO.API): the API lookup lists, written from their callers.
namespace VIP.Base.BaseBO.API
{
    public static class StaticCSLAObjects
    {
        /// <summary>Every stored API header type.</summary>
        public static ReadOnly.APIHeaderTypeList APIHeaderTypeParameters => ReadOnly.APIHeaderTypeList.FetchAll();
    }
}

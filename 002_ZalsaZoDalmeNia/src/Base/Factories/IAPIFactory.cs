using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using VIP.Base.BaseBO.API;
using VIP.BaseInterfaces.WebAPI.Base;

namespace ZalsaZo.DalmeNia.Base.Factories
{
    /// <summary>
    /// A factory that validates and processes the JSON lines of one API header type. APIFactoryBase supplies the
    /// event, the header, the APILine overloads, CanProcessCompanyRule and Dispose; each factory the rest.
    /// </summary>
    public interface IAPIFactory : IDisposable
    {
        event APIFactoryBase.ProgressChangedEventHandler ProgressChanged;

        APIHeader APIHeaderObject { get; set; }

        Task<IResultModel> Validate(string JSonString, APIHeader header);

        Task<IResultModel> Validate(APILine apiLine, APIHeader header);

        Task<IResultModel> Process(string JSonString, APIHeader header);

        Task<IResultModel> Process(APILine apiLine, APIHeader header);

        Task<List<IResultModel>> ValidateAll(APILineList apiLines, int? processItemCount = null);

        Task<List<IResultModel>> ProcessAll(APILineList apiLines, int? processItemCount = null);

        bool ProcessMultiThreaded();

        bool CanProcessCompanyRule(VIP.Base.BaseBO.Company.ReadOnly.CompanyRule CompanyRule, ref string Message);
    }
}

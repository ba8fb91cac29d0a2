using Sage.Base.WebAPI.Base.Logging;
using Sage.Base.WebAPI.Base.Models;
using Sage.DataPortal.BaseLib.WebAPI;
using ZalsaZo.WebAPI.Base.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VIP.Base;
using VIP.BaseInterfaces.BaseBO.Base;
using VIP.BaseLocalization;

namespace ZalsaZo.WebAPI.Base
{
    /// <summary>
    /// Standard base interface, all services should inherit and add extra items as required
    /// </summary>
    public interface IBaseService
    {
        /// <summary>
        /// Save a single item
        /// </summary>
        /// <typeparam name="K">BO type</typeparam>
        /// <param name="saveItem">model to be saved</param>
        /// <param name="ignoreWarnings">should the save ignore warnings or honor them</param>
        /// <param name="updateIfExists">If item exists should it update or insert it again</param>
        /// <returns>result model to tell what worked and what failed</returns>
        Task<ResultModel> SaveItem<K>(IActionableBaseModel saveItem, bool ignoreWarnings = false, bool updateIfExists = true);
        /// <summary>
        /// Save multiple items
        /// </summary>
        /// <typeparam name="K">BO type</typeparam>
        /// <param name="saveList">list of models to be processed</param>
        /// <param name="ignoreWarnings">should the save ignore warnings or honor them</param>
        /// <param name="returnNewObjectAsData">If object is new then insert then return and treat it like a get</param>
        /// <returns>list of ResultModels returned from saving the records</returns>
        Task<List<ResultModel>> SaveList<K>(List<IActionableBaseModel> saveList, bool ignoreWarnings = false, bool returnNewObjectAsData = false);

        /// <summary>
        /// The CSLA framework does not support generics, so this should be overridden with a method that creates a new specific BO and returns it
        /// </summary>
        IVIPBusinessCommon OnCustomFetchObjectFromDB<K>(IActionableBaseModel saveItem, ResultModel resultModel, IVIPBusinessCommon bc, ref bool cancelled);

        /// <summary>
        /// The CSLA framework does not support generics, so this should be overridden with a method that creates a new specific BO and returns it
        /// </summary>
        IVIPBusinessCommon OnCustomFetchedObjectFromDB<K>(IActionableBaseModel saveItem, ResultModel resultModel, IVIPBusinessCommon bc);

        /// <summary>
        /// After an object has been saved you have the chance to override in the service with your own code
        /// </summary>
        Task OnCustomAfterSave<K>(IActionableBaseModel saveItem, K bc, ResultModel resultModel, bool ignoreWarnings);
    }
}

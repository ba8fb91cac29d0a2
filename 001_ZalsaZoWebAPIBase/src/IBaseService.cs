/*
 * Contract for saving one or many IActionableBaseModel items, returning ResultModel outcomes, plus
 * hooks around fetching business objects from the database and after saving.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using VIP.BaseInterfaces.BaseBO.Base;
using ZalsaZo.DalmeNia.Models;

namespace ZalsaZo.WebAPI.Base {
    public interface IBaseService {
        Task<ResultModel> SaveItem<K>(IActionableBaseModel saveItem, bool ignoreWarnings = false, bool updateIfExists = true);
        Task<List<ResultModel>> SaveList<K>(List<IActionableBaseModel> saveList, bool ignoreWarnings = false, bool returnNewObjectAsData = false);
        /// <summary>
        /// cancelled is passed by ref, so an implementation can change the caller's flag; the hook
        /// also returns an IVIPBusinessCommon.
        /// </summary>
        IVIPBusinessCommon OnCustomFetchObjectFromDB<K>(IActionableBaseModel saveItem, ResultModel resultModel, IVIPBusinessCommon bc, ref bool cancelled);
        IVIPBusinessCommon OnCustomFetchedObjectFromDB<K>(IActionableBaseModel saveItem, ResultModel resultModel, IVIPBusinessCommon bc);
        Task OnCustomAfterSave<K>(IActionableBaseModel saveItem, K bc, ResultModel resultModel, bool ignoreWarnings);
    }
}

/*
 * Finds, in a list of API results, the first one whose Data is a ResultDataModel with an
 * APIObjectID equal to the given ID.
 */
using ZalsaZo.DalmeNia.Base;
using System.Collections.Generic;
using System;
using VIP.BaseInterfaces.WebAPI.Base;

namespace ZalsaZo.DalmeNia
{
    public static class APIExtentions
    {
        /// <summary>
        /// Finds the specific result based on the objectID
        /// </summary>
        /// <param name="resultList"></param>
        /// <param name="ObjectID"></param>
        /// <returns>IResultModel</returns>
        public static IResultModel FindResult(this List<IResultModel> resultList, Guid ObjectID)
        {
            foreach (IResultModel result in resultList)
            {
                if (result.Data != null && result.Data is ResultDataModel)
                {
                    ResultDataModel data = result.Data as ResultDataModel;
                    if (data != null && data.APIObjectID.Equals(ObjectID))
                        return result;
                }
            }
            // Reached when the list is empty or nothing matches; entries whose Data is null or of
            // another type are skipped along the way.
            return null;
        }
    }
}

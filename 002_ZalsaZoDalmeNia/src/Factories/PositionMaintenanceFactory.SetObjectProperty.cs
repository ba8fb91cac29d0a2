using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Resources;
using System.Reflection;
using Newtonsoft.Json.Linq;
using VIP.BaseInterfaces.WebAPI.Base;
using VIP.BaseInterfaces.BaseBO.Base;
using ZalsaZo.DalmeNia.Base.Factories;

namespace ZalsaZo.DalmeNia.Factories
{
    public partial class PositionMaintenanceFactory : APIFactoryBase
    {
        /// <summary>
        /// Copies one property from the request model onto the business object, by name. The value
        /// is set when it is non-null, or when it is null but the request's JSON named a matching
        /// field, so a client can clear a value on purpose.
        /// </summary>
        private void SetObjectProperty(VIP.BaseInterfaces.WebAPI.Base.IResultModel result, System.Type ModelObjectType, System.Reflection.PropertyInfo prop, object ModelObject, VIP.BaseInterfaces.BaseBO.Base.IVIPBusinessCommon ObjectToSet, List<String> JsonPropertyList)
        {
            if (JsonPropertyList == null)
            {
                JsonPropertyList = new List<String>();
            }

            // Verify if the property is contained in the model. If yes; sets its value with the model's value
            System.Reflection.PropertyInfo modelProp = ModelObjectType.GetProperty(prop.Name);

            if (modelProp == null)
            {
                return;
            }

            object ModelPropValue = modelProp.GetValue(ModelObject, null);
            // This is a case-insensitive whole-name test, so only a JSON name equal to
            // prop.Name counts. For example, "StartDate" does not match a property named "Date".
            List<String> listProperty = JsonPropertyList.FindAll(s => string.Equals(s, prop.Name, StringComparison.OrdinalIgnoreCase));
            if ((ModelPropValue != null) ||
                (ModelPropValue == null && listProperty != null && listProperty.Any()))
            {
                // Properties without an entry in PropInfo are skipped without any error.
                VIP.BaseInterfaces.BaseBO.Base.IVIPPropertyInfoItem propInfo = ((VIP.BaseInterfaces.BaseBO.Base.IVIPBusinessReadOnlyCommon)ObjectToSet).PropInfo.GetPropInfo(prop.Name);
                if (propInfo != null)
                {
                    SetPropertyAPI(result, propInfo.PropertyName, ModelPropValue, ObjectToSet, "", false);
                }
            }
        }
    }
}

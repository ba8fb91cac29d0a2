/*
 * Translates a property access value from the API layer into the Web API model's enum with the
 * same members, so callers can expose access levels without depending on the API type.
 */
using ZalsaZo.API.Base;

namespace ZalsaZo.WebAPI.Base.Utils
{
    public class PropertyInfoUtils
    {
        public static Sage.Base.WebAPI.Base.Models.PropertyAccess GetPropertyAccess(ZalsaZo.API.Base.PropertyAccess access)
        {
            switch (access)
            {
                case ZalsaZo.API.Base.PropertyAccess.Hidden:
                    return Sage.Base.WebAPI.Base.Models.PropertyAccess.Hidden;
               
                case ZalsaZo.API.Base.PropertyAccess.Read:
                    return Sage.Base.WebAPI.Base.Models.PropertyAccess.Read;
          
                case ZalsaZo.API.Base.PropertyAccess.Write:
                    return Sage.Base.WebAPI.Base.Models.PropertyAccess.Write;
           
                // Any value not matched above, including an integer cast to the enum that names no
                // member, maps to Write, so the method never throws.
                default:
                    return  Sage.Base.WebAPI.Base.Models.PropertyAccess.Write;
              
            }
        }
    }
}

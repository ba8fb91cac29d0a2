/*
 * Maps the ZalsaZo.API.Base property access enum onto the web model's PropertyAccess enum, value
 * by value.
 */
using Sage.Base.WebAPI.Base.Models;

namespace ZalsaZo.WebAPI.Base.Utils
{
    public class PropertyInfoUtils
    {
        public static PropertyAccess GetPropertyAccess(ZalsaZo.API.Base.PropertyAccess access)
        {
            switch (access)
            {
                case ZalsaZo.API.Base.PropertyAccess.None: return PropertyAccess.None;
                case ZalsaZo.API.Base.PropertyAccess.Read: return PropertyAccess.Read;
                case ZalsaZo.API.Base.PropertyAccess.ReadWrite: return PropertyAccess.ReadWrite;
                // Any value other than the three named cases falls back to ReadWrite.
                default: return PropertyAccess.ReadWrite;
            }
        }
    }
}

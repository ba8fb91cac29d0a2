/*
 * Extension that reports whether a string parses as any JSON value; any parse exception, including
 * one for null, gives false instead of propagating.
 */
using Newtonsoft.Json.Linq;

namespace ZalsaZo.DalmeNia.Utils
{
    public static class BaseUtils
    {
        public static bool ValidateJSON(this string s)
        {
            try
            {
                JToken.Parse(s);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}

// Stand-in for the ERP framework (VIP.Base.BaseCsla): BaseUtil, the ID helpers, written from their callers.
namespace VIP.Base.BaseCsla
{
    public static class BaseUtil
    {
        /// <summary>An ID is valid when it is above zero.</summary>
        public static bool HasValidValue(this int value)
        {
            return value > 0;
        }

        /// <summary>An ID is valid when it is given and above zero.</summary>
        public static bool HasValidValue(this int? value)
        {
            return value.HasValue && value.Value > 0;
        }

        public static bool IsNullOrZero(int? value)
        {
            return !value.HasValue || value.Value == 0;
        }

        /// <summary>Sets up the calling thread for framework work; the store needs no per-thread set-up.</summary>
        public static void InitTreadCode()
        {
        }
    }
}

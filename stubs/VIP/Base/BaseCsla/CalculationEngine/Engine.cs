// Stand-in for the ERP framework (VIP.Base.BaseCsla.CalculationEngine): the calculation engine's statistics,
// written from its callers.
namespace VIP.Base.BaseCsla.CalculationEngine
{
    public static class Engine
    {
        /// <summary>Clears the calculation statistics; this stand-in keeps none.</summary>
        public static void ResetCalculationStats()
        {
        }
    }
}

namespace ZalsaZo.DalmeNia.Base.Factories
{
    /// <summary>
    /// The bucket a business rule goes into on a result: ErrorRulesCollection, WarningRulesCollection or
    /// SuccessRulesCollection.
    /// </summary>
    public enum RuleSeverity
    {
        Error,
        Warning,
        Success
    }
}

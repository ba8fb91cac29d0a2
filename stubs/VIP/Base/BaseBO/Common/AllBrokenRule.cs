// Stand-in for the ERP framework (VIP.Base.BaseBO.Common): one broken rule of a business object, written from its
// callers.
namespace VIP.Base.BaseBO.Common
{
    public class AllBrokenRule
    {
        /// <summary>
        /// The kind of a broken rule. The callers name the same kinds in several ways, so those names share one
        /// value: a validation error is an error, and an "other success" message is an information message.
        /// </summary>
        public enum ErrorTypeValues
        {
            Error = 0,
            Warning = 1,
            Information = 2,
            ValidationError = Error,
            OtherSuccess = Information
        }

        public string PropertyName { get; set; }
        public string PropertyFriendlyName { get; set; }
        public string Description { get; set; }
        public ErrorTypeValues ErrorType { get; set; }
    }
}

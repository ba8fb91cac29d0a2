using System.Collections.Generic;

namespace ZalsaZo.WebAPI.Base.Models
{
    /// <summary>
    /// Model holding the old and new key value of a saved object.
    /// </summary>
    public class ObjectKeyOldNewModel
    {
        /// <summary>
        /// The ID of the object that was saved
        /// </summary>
        public int OldValue { get; set; }
        /// <summary>
        /// The new ID of the saved object
        /// </summary>
        public int NewValue { get; set; }
    }

    /// <summary>
    /// Class to hold common properties for populating and adding ObjectKeyOldNewModels to KeyRefResult
    /// </summary>
    public class KeyRefResult
    {
        /// <summary>
        /// List of ObjectKeyOldNewModels for KeyRefResult OldKeyValue and NewKeyValue
        /// </summary>
        public List<ObjectKeyOldNewModel> ObjectKeyOldNewModelList { get; set; }
        /// <summary>
        /// Constructor that Instantiates ObjectKeyOldNewModelList
        /// </summary>
        public KeyRefResult()
        {
            // Created here so callers can add entries straight away without a null check; an empty
            // list means no keys changed.
            ObjectKeyOldNewModelList = new List<ObjectKeyOldNewModel>();
        }
    }

    /// <summary>
    /// Result of submitting an EmployeeTransaction
    /// </summary>
    public class EmployeeTransactionSubmitResult : KeyRefResult
    {
        /// <summary>
        /// Constructor that Instantiates ObjectKeyOldNewModelList
        /// </summary>
        public EmployeeTransactionSubmitResult()
        {
            // The base constructor has already created a list, so this replaces it with another
            // empty one; either way the list starts non-null and empty.
            ObjectKeyOldNewModelList = new List<ObjectKeyOldNewModel>();
        }
        /// <summary>
        /// The ProcessID of the created EmployeeTransaction
        /// </summary>
        public int ProcessID { get; set; }
    }
}

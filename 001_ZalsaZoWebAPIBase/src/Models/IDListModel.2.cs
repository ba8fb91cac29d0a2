using System.Collections.Generic;

namespace ZalsaZo.WebAPI.Base.Models
{
    /// <summary>
    /// Id List model
    /// </summary>
    public class IDListModel
    {
        /// <summary>
        /// ID List
        /// </summary>
        public List<int> IDList { get; set; }

        /// <summary>
        /// Name of the model
        /// </summary>
        public static readonly string ModelName = typeof(IDListModel).Name;
    }
}

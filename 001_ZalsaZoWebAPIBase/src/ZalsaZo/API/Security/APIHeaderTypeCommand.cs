/*
 * Reads the header type of an API header from the first oAPIHeaderType row whose APIHeaderID
 * equals the input's Guid.
 */
using System;
using System.Threading.Tasks;
using ZalsaZo.API.Base;

namespace ZalsaZo.API.Security
{
    public class iAPIHeaderType : DataAccessInput
    {
        public iAPIHeaderType(Guid apiHeaderID)
        {
            APIHeaderID = apiHeaderID;
        }

        public Guid APIHeaderID { get; set; }
    }

    public class oAPIHeaderType
    {
        public Guid APIHeaderID { get; set; }
        public int APIHeaderTypeID { get; set; }
    }

    /// <summary>The header type of an API header; 0 when the header is unknown.</summary>
    public static class APIHeaderTypeCommand
    {
        public static Task<oAPIHeaderType> CallAPIHeaderTypeCommandAsync(iAPIHeaderType input)
        {
            // An unknown header comes back as a fresh oAPIHeaderType, so APIHeaderTypeID reads 0
            // and APIHeaderID reads Guid.Empty.
            return Task.FromResult(DataAccess.Command<oAPIHeaderType>(input));
        }
    }
}

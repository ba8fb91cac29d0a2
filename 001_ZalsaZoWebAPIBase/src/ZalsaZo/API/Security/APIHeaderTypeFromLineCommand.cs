using System;
using System.Threading.Tasks;
using ZalsaZo.API.Base;

namespace ZalsaZo.API.Security
{
    public class iAPIHeaderTypeFromLine : DataAccessInput
    {
        public iAPIHeaderTypeFromLine(Guid apiLineID)
        {
            APILineID = apiLineID;
        }

        public Guid APILineID { get; set; }
    }

    public class oAPIHeaderTypeFromLine
    {
        public int APIHeaderTypeID { get; set; }
    }

    /// <summary>The header type of the header an API line belongs to; 0 when the line is unknown.</summary>
    public static class APIHeaderTypeFromLineCommand
    {
        public static Task<oAPIHeaderTypeFromLine> CallAPIHeaderTypeFromLineCommandAsync(iAPIHeaderTypeFromLine input)
        {
            return Task.FromResult(DataAccess.Command<oAPIHeaderTypeFromLine>(input));
        }
    }
}

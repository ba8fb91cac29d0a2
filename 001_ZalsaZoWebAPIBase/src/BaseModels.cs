/*
 * Two data-contract request bodies: one carries email sending parameters and one carries a PDF
 * download password. Every property is a DataMember, so all of them are serialized.
 */
using VIP.Base.BaseCsla;
using VIP.BaseInterfaces.BaseBO.Base;
using VIP.BaseInterfaces.DataTypes;
using VIP.BaseInterfaces.WebAPI.Base;
using System;
using System.Runtime.Serialization;

namespace ZalsaZo.WebAPI.Base
{
    [DataContract]
    public class EmailRequest
    {
        [DataMember]
        public string To { get; set; }
        [DataMember]
        public string Subject { get; set; }
        [DataMember]
        public int[] DocumentIDs { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Password { get; set; }
    }

    [DataContract]
    public class PDFDownloadRequest
    {
        [DataMember]
        public string Password { get; set; }
    }
}

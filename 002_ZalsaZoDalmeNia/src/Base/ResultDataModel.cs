/*
 * Carries an API object GUID, optionally with an integer ID and a list of linked line GUIDs, for
 * JSON output. Each of the four constructors sets only the members it takes and leaves the rest
 * null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalsaZo.DalmeNia.Base
{
    public class ResultDataModel
    {
        public ResultDataModel(Guid APIObjectID)
        {
            this.APIObjectID = APIObjectID;
        }
        public ResultDataModel(int id, Guid APIObjectID)
        {
            this.ObjectID = id;
            this.APIObjectID = APIObjectID;
        }

        public ResultDataModel(int id, Guid APIObjectID, List<Guid> LinkedLines)
        {
            this.ObjectID = id;
            this.APIObjectID = APIObjectID;
            this.LinkedLines = LinkedLines;
        }

        public ResultDataModel(Guid APIObjectID, List<Guid> LinkedLines)
        {
            this.APIObjectID = APIObjectID;
            this.LinkedLines = LinkedLines;
        }

        /// <summary>
        /// NullValueHandling.Ignore drops a null member from serialized JSON. For example, an
        /// object built with the Guid-only constructor serializes without ObjectID or LinkedLines.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? ObjectID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Guid? APIObjectID { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<Guid> LinkedLines { get; set; }
    }
}

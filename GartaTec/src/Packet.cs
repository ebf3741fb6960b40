/*
 * Data contract holding an identifier, message, name, type and stack trace; every property is a
 * DataMember, so a data-contract serializer writes all five.
 */
using System;
using System.Web;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;


namespace GartaTec
{
    [DataContract]
    public class Packet
    {
        [DataMember]
        public short Identifier
        {
            get;
            set;
        }

        [DataMember]
        public string Message
        {
            get;
            set;
        }

        [DataMember]
        public string Name
        {
            get;
            set;
        }

        [DataMember]
        public string Type
        {
            get;
            set;
        }

        [DataMember]
        public string Stacktrace
        {
            get;
            set;
        }
    }
}

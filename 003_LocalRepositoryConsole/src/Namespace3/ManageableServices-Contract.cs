/*
 * Declares WCF serialization types: an unwrapped message contract with a required GUID header and
 * a Person body, the Person data contract, and Club, a collection contract of Person items.
 */
namespace Namespace3
{
    using System.Runtime.Serialization;
    using System;
    using System.ServiceModel;
    
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class MyMessage
    {
        
        /// <summary>
        /// With MustUnderstand set, a receiver that cannot process this header must reject the
        /// message.
        /// </summary>
        [System.ServiceModel.MessageHeaderAttribute(Actor="007", MustUnderstand=true)]
        private System.Guid TicketId;

        [System.ServiceModel.MessageBodyMember(Name="Person")]
        private Namespace4.Person body;
    }
}

namespace Namespace4
{
    using System.Runtime.Serialization;
    using System;

    [System.Runtime.Serialization.DataContractAttribute()]
    public class Person
    {

        /// <summary>
        /// Private members still serialize, since the data contract serializer includes any member
        /// marked DataMember.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        private string FirstName
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        private string LastName
        {
            get;
            set;
        }
    }
}

namespace Namespace5
{
    using System.Runtime.Serialization;
    using System;

    /// <summary>
    /// Each element is written as a Person item element.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(ItemName = "Person")]
    [System.Runtime.Serialization.KnownType(typeof(Namespace4.Person))]
    public class Club : System.Collections.ObjectModel.Collection<Namespace4.Person>
    {
    }
}

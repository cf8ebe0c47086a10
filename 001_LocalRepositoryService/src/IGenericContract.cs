using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace LocalRepositoryService
{
    /// <summary>
    /// This interface, IGenericContract, defines the contract of the whole class library.
    /// All the classes using the library must abide by the rules of this interface
    /// </summary>
    [ServiceContract()]
    public interface IGenericContract
    {
        /// <summary>
        /// Action "*" sends every message here regardless of action; replies keep their own action.
        /// </summary>
        [OperationContract(Action = "*", ReplyAction = "*")]
        Message ProcessMessage(Message message);
    }
}

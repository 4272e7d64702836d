/*
 * Contract for transfer objects exposing a settable Id of any type.
 */
using System.Runtime.Serialization;

namespace SyvaRex.Server.Data.Core.DTO {

	public interface IGenericBaseDTO {

    [DataMember]
    object Id {get;set;}

	}

}

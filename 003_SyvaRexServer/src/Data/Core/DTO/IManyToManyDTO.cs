/*
 * DTO contract that also exposes the id of a many-to-many entity.
 */
namespace SyvaRex.Server.Data.Core.DTO {
	public interface IManyToManyDTO :IGenericBaseDTO{

    object ManyToManyEntityId { get; set; }
	}

}

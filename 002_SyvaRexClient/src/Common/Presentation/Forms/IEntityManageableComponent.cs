/*
 * Base contract for entity editors: ExtractData returns string-keyed values for an entity,
 * ValidateDataInput is passed a Notification, and Close ends the component.
 */
using SyvaRex.Server.Common.Core.Collections;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Client.Common.Presentation.Forms
{
    public interface IEntityManageableComponent
    {        
        DictionaryMap<string, object> ExtractData(IGenericBaseEntity entity);
        void ValidateDataInput(Server.Common.Attributes.Validation.Notification notification);       
        void Close();
    }
}

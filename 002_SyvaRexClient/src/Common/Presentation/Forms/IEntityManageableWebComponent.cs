/*
 * Web variant of the entity editor, built for an entity type through Build.
 */
using System;

namespace SyvaRex.Client.Common.Presentation.Forms
{
   public interface IEntityManageableWebComponent: IEntityManageableComponent
    {      
        void Build(Type entityType);
    }
}

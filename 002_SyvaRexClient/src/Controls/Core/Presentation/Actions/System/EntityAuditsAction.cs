/*
 * Registers an entity-audits module action under the system group. It overrides nothing, so its
 * behavior comes from AModuleAction, which receives EntityAuditsDTO as its type; the constructor
 * only sets the image and applies security visibility.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using SyvaRex.Client.Common.Core.Generators;
using SyvaRex.Client.Common.Presentation.Actions.Custom;
using SyvaRex.Client.Controls.Core.Presentation.Actions.Groups;
using SyvaRex.Client.Controls.Dx.Core.Controls;
using SyvaRex.Client.Properties;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data.Audit.DTO;
using SyvaRex.Server.Data.Audit.Entity;
using SyvaRex.Server.Data.Core.DTO;

namespace SyvaRex.Client.Controls.Core.Presentation.Actions.System
{
	public class EntityAuditsAction : AModuleAction
	{
		public EntityAuditsAction(AActionsManager actionsManager, bool isVisibleInMenu, bool isEnabledInMenu, bool isVisibleInNavigation, bool isEnabledInNavigation)
			: base(actionsManager, typeof(SystemGroupAction), isVisibleInMenu, isEnabledInMenu, isVisibleInNavigation, isEnabledInNavigation, 4, typeof(EntityAuditsDTO))
		{
			Image = Resources.File_Check;
			SetSecurityActionsVisible();
		}
	}
}

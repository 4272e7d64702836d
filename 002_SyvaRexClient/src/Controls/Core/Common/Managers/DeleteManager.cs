/*
 * Asks for confirmation and then deletes an entity through the remote layer, choosing between
 * removal by id and removal of a many-to-many link. Every public method funnels into the private
 * Delete, which skips read-only entity types, asks the caller's yes/no callback and returns
 * whether a delete was sent. A single AnswerArg instance is reused by every call on the same
 * manager.
 */
using System;
using SyvaRex.Client.Common;
using SyvaRex.Client.Common.Core.ValueObjects;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Data.Core.DTO;
using SyvaRex.Server.Data.Core.Entity;

namespace SyvaRex.Client.Controls.Core.Common.Managers
{
	public class DeleteManager
	{
		/// <summary>
		/// The callback must set e.Answer, because Delete reads it as soon as the callback returns.
		/// </summary>
		public delegate void MessageBoxYesNo(object sender, AnswerArg e);

		public bool Delete(object id, Type entityType, MessageBoxYesNo yesNoMessageBox)
		{
			return Delete(null, entityType, id, null, yesNoMessageBox);
		}

		private bool Delete(IGenericBaseEntity parent, Type entityType, object id, string parentCollectionName, MessageBoxYesNo yesNoMessageBox)
		{
			// A null id returns false before the callback is asked anything.
			if (id == null)
				return false;

			bool isReadOnly = AttributeManager.Instance().ReadOnlyObjectAttributeValue(entityType);
			if (!isReadOnly)
			{
				_AnswerArg.QuestionKey = NcResx.MsgDeleteConfirmation;
				_AnswerArg.Question = "Do you really want to delete a record?";
				yesNoMessageBox(this, _AnswerArg);
				if (_AnswerArg.Answer)
				{
					// With no collection name, the entity is deleted by id alone. With a name and
					// a parent, the link is removed from that parent's collection. With a name and
					// no parent, the name is passed to DeleteEntityById.
					if (parentCollectionName == null)
					{
						Remote.GetInstance().DeleteEntityById(entityType, id, null);
					}
					else
					{
						if (parent != null)
						{
							Remote.GetInstance().DeleteManyToManyEntity(id, entityType, parent, parentCollectionName);
						}
						else
						{
							Remote.GetInstance().DeleteEntityById(entityType, id, parentCollectionName);
						}
					}
					return true;
				}
			}
			// Read-only types and a No answer both return false without contacting the remote
			// layer.
			return false;
		}

		public bool DeleteOneToManyCollectionEntity(Type entityType, object id, string parentCollectionName, MessageBoxYesNo yesNoMessageBox)
		{
			return Delete(null, entityType, id, parentCollectionName, yesNoMessageBox);
		}

		public bool DeleteManyToManyCollectionEntity(IGenericBaseEntity parent, Type entityType, object manyToOneId, string parentCollectionName, MessageBoxYesNo yesNoMessageBox)
		{
			return Delete(parent, entityType, manyToOneId, parentCollectionName, yesNoMessageBox);
		}

		private readonly AnswerArg _AnswerArg = new AnswerArg();
	}
}

/// <summary>
/// Holds string constants for BaseTreeDTO. ClassName gives that name, and every other constant
/// equals its own identifier, covering ids and parent ids, name, entity types, selection, image
/// index and count.
/// </summary>
public class BaseTreeDtoClass
{
	public const string ClassName = "BaseTreeDTO";
	public const string IdParent = "IdParent";
	public const string TId = "TId";
	public const string TIdParent = "TIdParent";
	public const string Name = "Name";
	public const string EntityType = "EntityType";
	public const string EntityParentType = "EntityParentType";
	public const string Selected = "Selected";
	public const string ImageIndex = "ImageIndex";
	public const string Id = "Id";
	public const string Count = "Count";

}

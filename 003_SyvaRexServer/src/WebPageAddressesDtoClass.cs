/// <summary>
/// Holds string constants for WebPageAddressesDTO. ClassName gives that name, and the rest equal
/// their identifiers.
/// </summary>
public class WebPageAddressesDtoClass
{
	public const string ClassName = "WebPageAddressesDTO";
	public const string UrlAddress = "UrlAddress";
	public const string Id = "Id";
	public const string Count = "Count";

}

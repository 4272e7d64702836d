/*
 * Declares an empty public class with no members or behaviour of its own.
 */
namespace SyvaRex.Server.UnitTestInfrastructure.TestBase
{

	public class IntegrationTestBase
	{
	}
}

// A small replacement for NHibernate.JetDriver (the MS Access driver for NHibernate), written for
// this project; it is not the vendor's code. It hands all work on to NHibernate's own
// NHibernate.Dialect.Dialect: the server only compares a configured dialect's type name with
// typeof(JetDialect), so the type carries no behaviour of its own.
namespace NHibernate.JetDriver
{
	/// <summary>
	/// The dialect type that stands for an MS Access (Jet) database in the dialect checks.
	/// </summary>
	public class JetDialect : NHibernate.Dialect.Dialect
	{
	}
}

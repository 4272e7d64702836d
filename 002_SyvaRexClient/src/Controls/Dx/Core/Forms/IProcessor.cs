/*
 * Declares one parameterless void Process, so callers get no result and see its effects only
 * through state.
 */
namespace SyvaRex.Client.Controls.Dx.Core.Forms
{
	public interface IProcessor
	{
		void Process();
	}
}

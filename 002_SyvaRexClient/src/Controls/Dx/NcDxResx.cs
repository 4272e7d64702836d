/*
 * Subclasses NcResx without adding members, so it exposes the same keys.
 */
using SyvaRex.Client.Common;

namespace SyvaRex.Client.Controls.Dx
{
    public class NcDxResx : NcResx
    {
    }
}

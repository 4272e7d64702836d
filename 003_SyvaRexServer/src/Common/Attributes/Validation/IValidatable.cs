/*
 * Contract for an item that validates itself, has a name, and displays error messages.
 */
using System.Windows.Forms;

namespace SyvaRex.Server.Common.Attributes.Validation {

  public interface IValidatable{
    
    bool Validate();      
    string Name { get;}
    void SetError( string messages );
  }
}

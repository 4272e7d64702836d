/*
 * Validates sets of items that implement IValidatable and pushes per-property error messages back
 * to them. Items without the interface are skipped and count as valid. Results are combined with a
 * non-short-circuit AND, so a single failure makes the overall result false while every item's
 * Validate still runs and can show its own error.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace SyvaRex.Server.Common.Attributes.Validation {

	public class ValidatorUtils {

    public const string ControlPostfix = "Control";

    public static bool ValidateInput( IEnumerator enumerator ) {

      bool isValid = true;

      while ( enumerator.MoveNext() ) {

        object control = enumerator.Current;

        isValid = GetIsValid( control, isValid );
      }

      return isValid;

    }

    public static bool ValidateInput( Control.ControlCollection controls ) {

      bool isValid = true;

      foreach ( Control control in controls ) {

        if ( control.HasChildren ) {
          // Child controls are validated before the parent control itself is checked.
          isValid &= ValidateInput( control.Controls );
        }

        isValid = GetIsValid( control, isValid );
      }

      return isValid;

    }

    private static bool GetIsValid( object control, bool isValid ) {
      if ( control is IValidatable ) {
        IValidatable validatableControl = (IValidatable) control;
        isValid &= validatableControl.Validate();
      }
      return isValid;
    }

    public static void ValidateInput( Notification notification, IEnumerator enumerator ) {

      while ( enumerator.MoveNext() ) {

        object control = enumerator.Current;

        if ( control is IValidatable ) {

          IValidatable validatableControl = (IValidatable) control;
          string name = validatableControl.Name;
          // "_AmountControl" (length 14) becomes Substring(1, 14 - 7 - 1 = 6), which is "Amount".
          // Any name without both the leading underscore and the postfix is used unchanged.
          string propertyName = name.StartsWith( "_" ) && name.EndsWith( ControlPostfix )
                                  ? name.Substring( 1, name.Length - ControlPostfix.Length - 1 )
                                  : name;
          string message = notification.GetFormatedMessages( propertyName );
          validatableControl.SetError( message );
        }
      }
    }

	}
}

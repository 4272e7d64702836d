/*
 * Supplies a two-element known-types array: the type named by the MyClass app setting, resolved
 * through ReflectionManager.ClassForName, followed by SessionDTO.
 */
using System;
using System.Reflection;
using System.Configuration;
using System.ServiceModel;
using SyvaRex.Server.Common.Core.Reflection;
using SyvaRex.Server.Data.Security.DTO;

namespace SyvaRex.Server.WCFServices {
  [Obsolete("We are not using it yet")]
  public static class KnownTypesProvider {
    public static Type[] GetKnownTypes(ICustomAttributeProvider knownTypeAttributeTarget) {

      Type instantiegedType = ReflectionManager.GetInstance().ClassForName(ConfigurationManager.AppSettings.Get("MyClass"));

      return new Type[] { instantiegedType,typeof(SessionDTO) };
    }
  }
}

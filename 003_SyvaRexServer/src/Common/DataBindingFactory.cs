/*
 * Creates Castle DynamicProxy class proxies that also implement INotifyPropertyChanged and a
 * marker interface. Each proxy gets its own interceptor. That interceptor returns the proxied
 * type's full name for TypeName, keeps the event subscribers itself, and raises PropertyChanged
 * after intercepted setters; only virtual members are intercepted.
 */
using System;
using System.ComponentModel;
using Castle.DynamicProxy;
using SyvaRex.Server.Common.Core.Exceptions;

namespace SyvaRex.Server.Common {
  public static class DataBindingFactory  {

    private static readonly ProxyGenerator ProxyGenerator = new ProxyGenerator();
    
    public static T Create<T>() {

      return (T)Create(typeof(T));
    }
      
    public static object Create(Type type) {
      return ProxyGenerator.CreateClassProxy(type, new Type[]{typeof(INotifyPropertyChanged), typeof(IMarkerInterface)}, new NotifyPropertyChangedInterceptor(type.FullName));
    }

    public interface IMarkerInterface {
      string TypeName { get; }
    }

    public class NotifyPropertyChangedInterceptor :

    IInterceptor {

      private readonly string typeName;
      /// <summary>
      /// Starts as an empty delegate, so raising the event never needs a null check.
      /// </summary>
      private PropertyChangedEventHandler subscribers = delegate { };

      public NotifyPropertyChangedInterceptor(string typeName) {
        this.typeName = typeName;
      }

      public void Intercept(IInvocation invocation) {
        if (invocation.Method.DeclaringType == typeof(IMarkerInterface)) {
          invocation.ReturnValue = typeName;
          return;
        }

        if (invocation.Method.DeclaringType == typeof(INotifyPropertyChanged)) {
          var handler = (PropertyChangedEventHandler)invocation.Arguments[0];
          // Accessors arrive as add_PropertyChanged or remove_PropertyChanged; any other name is
          // treated as removal.
          if (invocation.Method.Name.StartsWith("add_")) {
            subscribers += handler;
          } else {
            subscribers -= handler;
          }
          return;
        }

        // The real setter runs first, so handlers see the new value; for example, set_Name raises
        // the event with "Name".
        invocation.Proceed();

        if (invocation.Method.Name.StartsWith("set_")) {
          var propertyName = invocation.Method.Name.Substring("set_".Length);
          subscribers(invocation.InvocationTarget,
                      new PropertyChangedEventArgs(propertyName));
        }
      }
    }

  }

}

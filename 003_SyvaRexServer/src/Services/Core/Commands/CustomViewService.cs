/*
 * Gets grid data by reflection. Process creates an instance of the given type with its
 * parameterless constructor, calls that type's public GetDataSource method, and casts the return
 * value to ICollection. Result holds that collection after Process has run.
 */
using System;
using System.Collections;
using System.Reflection;
using SyvaRex.Server.Data.Core.Request;

namespace SyvaRex.Server.Services.Core.Commands
{
    public class CustomViewService: IServiceProcessor
    {
        private readonly Type _TypeToShowInGrid;
        private ICollection _Result;
        private readonly object[] _Parameters;

        public CustomViewService(Type typeToShowInGrid, object[] parameters)
        {
            _TypeToShowInGrid = typeToShowInGrid;
            _Parameters = parameters;
        }
        #region IServiceExecutor Members

        public void Process()
        {
            // GetMethod throws if GetDataSource is overloaded. It returns null if no public method
            // has that name, and the next line then fails.
            MethodInfo methodInfo = _TypeToShowInGrid.GetMethod("GetDataSource");
            ParameterInfo[] parameterInfo = methodInfo.GetParameters();
            object instance = Activator.CreateInstance(_TypeToShowInGrid, null);
            // Parameters are passed only when GetDataSource declares some. Their count and types
            // must then match, or Invoke throws.
            if (parameterInfo.Length == 0)
            {
                _Result = (ICollection)methodInfo.Invoke(instance, null);
            }
            else
            {
                _Result = (ICollection)methodInfo.Invoke(instance, _Parameters);
            }
        }
        #endregion

        /// <summary>
        /// Null until Process has run.
        /// </summary>
        public ICollection Result
        {
            get { return _Result; }
        }
    }
}

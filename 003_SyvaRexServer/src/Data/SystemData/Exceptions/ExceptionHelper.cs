/*
 * Finds the innermost exception by following the InnerException chain.
 */
using System;

namespace SyvaRex.Server.Data.SystemData.Exceptions
{
    public class ExceptionHelper
    {
        public static Exception GetInnermostException(Exception ex)
        {
            try
            {
                // Recurses until InnerException is null: for A wrapping B wrapping C it returns C.
                // If ex is null, the exception this throws is caught and returned instead.
                return ex.InnerException != null ? GetInnermostException(ex.InnerException) : ex;
            }
            catch (Exception exc)
            {
                return exc;
            }
        }
    }
}

/*
 * Runs UI callbacks inside try/catch blocks that turn exceptions into message boxes, so a failing
 * handler shows a message instead of throwing to the caller. Each Run variant sends
 * PermissionException, ClientApplicationException and ServerApplicationException to matching
 * private handlers before a general Exception clause; the Action variants catch Win32Exception
 * first. The void variants use the HandleBasic methods, while the bool variant uses the Handle
 * methods, which also reset the cursor, call a failure callback and return false. RunWithSplash
 * starts the splash screen and relies on Run to stop it; every private handler stops it too.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SyvaRex.Client.Common.Presentation.Forms;
using SyvaRex.Server.Common.Core.Exceptions;
using SyvaRex.Server.Common.Core.Localization;
using SyvaRex.Server.Data.SystemData.Exceptions;
using Cursors = System.Windows.Forms.Cursors;

namespace SyvaRex.Client.Common.Presentation.Exceptions
{
    public class ExceptionEventHandler
    {
        /// <summary>
        /// Invokes the handler with the given sender and args, or does nothing when it is null; the
        /// finally block stops the splash screen on success too, so a splash started by
        /// RunWithSplash ends when the handler returns.
        /// </summary>
        public static void Run(System.EventHandler eventHandler, object sender, EventArgs e)
        {
            // Catch clauses are tried in order, so a PermissionException reaches its own handler
            // even if it also derives from a later type; anything else falls to the general
            // Exception clause.
            try
            {
                if (eventHandler != null)
                {
                    eventHandler(sender, e);
                }
            }
            catch (PermissionException ex)
            {
                HandleBasicPermissionException(ex);
            }
            catch (ClientApplicationException ex)
            {
                HandleBasicClientApplicationException(ex);
            }
            catch (ServerApplicationException ex)
            {
                HandleBasicServerApplicationException(ex);
            }
            catch (Exception ex)
            {
                HandleBasicException(ex);
            }
            finally
            {
                NcSplashScreen.Stop();
            }
        }

        /// <summary>
        /// Same routing as Run, but with no finally block: on success the splash screen is left
        /// running, and only the failure handlers stop it.
        /// </summary>
        public static void RunOnStart(System.EventHandler eventHandler, object sender, EventArgs e)
        {
            try
            {
                if (eventHandler != null)
                {
                    eventHandler(sender, e);
                }
            }
            catch (PermissionException ex)
            {
                HandleBasicPermissionException(ex);
            }
            catch (ClientApplicationException ex)
            {
                HandleBasicClientApplicationException(ex);
            }
            catch (ServerApplicationException ex)
            {
                HandleBasicServerApplicationException(ex);
            }
            catch (Exception ex)
            {
                HandleBasicException(ex);
            }
        }

        /// <summary>
        /// Only the direct InnerException is checked for BusinessException. Its Key is looked up
        /// through LocalizationManager; when that yields null or empty, the inner exception's own
        /// Message is shown in a plain MessageBox instead. Any other exception goes to the
        /// factory's CreateSuperMessageBox together with the exception itself.
        /// </summary>
        private static void HandleBasicException(Exception ex)
        {
            NcSplashScreen.Stop();
            if ((ex.InnerException as BusinessException) != null)
            {
                string localizedMessage = LocalizationManager.GetLocalizedText(((BusinessException)ex.InnerException).Key);

                if (string.IsNullOrEmpty(localizedMessage))
                {
                    localizedMessage = ex.InnerException.Message;
                }

                System.Windows.Forms.MessageBox.Show(localizedMessage);
            }
            else
            {
                ANcFactory.Instance().CreateSuperMessageBox(ex.Message, ex);
            }
        }

        private static void HandleBasicServerApplicationException(ServerApplicationException ex)
        {
            NcSplashScreen.Stop();
            ANcFactory.Instance().CreateInfoMessageBox(ex.Message);
        }

        private static void HandleBasicClientApplicationException(ClientApplicationException ex)
        {
            NcSplashScreen.Stop();
            ANcFactory.Instance().CreateInfoMessageBox(ex.Message);
        }

        /// <summary>
        /// The localized text is keyed by the runtime type name, so a subclass of
        /// PermissionException looks up its own name; the message is appended with no separator, so
        /// text "A" and message "B" give "AB".
        /// </summary>
        private static void HandleBasicPermissionException(PermissionException ex)
        {
            NcSplashScreen.Stop();

            string message = string.Concat(LocalizationManager.GetLocalizedText(ex.GetType().Name), ex.Message);
            ANcFactory.Instance().CreateInfoMessageBox(message);
        }

        /// <summary>
        /// Starts the splash with Start(true) and leaves stopping it to Run's finally block and
        /// handlers.
        /// </summary>
        public static void RunWithSplash(System.EventHandler eventHandler, object sender, EventArgs e)
        {
            NcSplashScreen.Start(true);
            Run(eventHandler, sender, e);
        }

        public static void RunWithSplash(string waitingText, System.EventHandler eventHandler, object sender, EventArgs e)
        {
            NcSplashScreen.Start(waitingText);
            Run(eventHandler, sender, e);
        }

        public static void RunWithSplash(string waitingText, System.EventHandler eventHandler)
        {
            NcSplashScreen.Start(waitingText);
            Run(eventHandler, null, null);
        }

        public static void RunWithSplash(Action eventHandler)
        {
            NcSplashScreen.Start(true);
            Run(eventHandler);
        }

        public static void RunWithSplash(string waitingText, Action eventHandler)
        {
            NcSplashScreen.Start(waitingText);
            Run(eventHandler);
        }

        public static void RunWithCursor(System.EventHandler eventHandler, object sender, EventArgs e)
        {
            Cursor.Current = Cursors.Hand;
            Run(eventHandler, sender, e);
        }

        /// <summary>
        /// Returns true when the handler is null or finishes without throwing, and false after any
        /// exception, once its message is shown and exceptionEventHandler has run with null sender
        /// and args. The handler itself is also called with nulls. There is no finally here, so the
        /// splash screen is stopped only on failure.
        /// </summary>
        public static bool Run(System.EventHandler eventHandler, System.EventHandler exceptionEventHandler)
        {
            try
            {
                if (eventHandler != null)
                {
                    eventHandler(null, null);
                }
            }
            catch (PermissionException ex)
            {
                return HandlePermissionException(ex, exceptionEventHandler);
            }
            catch (ClientApplicationException ex)
            {
                return HandleClientApplicationException(exceptionEventHandler, ex);
            }
            catch (ServerApplicationException ex)
            {
                return HandleServerApplicationException(exceptionEventHandler, ex);
            }
            catch (Exception ex)
            {
                return HandleException(exceptionEventHandler, ex);
            }

            return true;
        }

        /// <summary>
        /// Like the EventHandler Run, with an extra first clause for Win32Exception: only one whose
        /// ErrorCode equals -2147467259 stops the splash and shows its message; any other
        /// Win32Exception shows nothing, and the finally block still stops the splash.
        /// </summary>
        public static void Run(Action eventHandler)
        {
            try
            {
                if (eventHandler != null)
                {
                    eventHandler();
                }
            }
            catch (Win32Exception ex)
            {
                if (ex.ErrorCode == -2147467259)
                {
                    NcSplashScreen.Stop();
                    ANcFactory.Instance().CreateInfoMessageBox(ex.Message);
                }
            }
            catch (PermissionException ex)
            {
                HandleBasicPermissionException(ex);
            }
            catch (ClientApplicationException ex)
            {
                HandleBasicClientApplicationException(ex);
            }
            catch (ServerApplicationException ex)
            {
                HandleBasicServerApplicationException(ex);
            }
            catch (Exception ex)
            {
                HandleBasicException(ex);
            }
            finally
            {
                NcSplashScreen.Stop();
            }
        }

        /// <summary>
        /// Same as Run(Action), but runs finallyAction after the splash is stopped, on success and
        /// after every caught exception; an exception thrown by finallyAction itself is not caught
        /// here and reaches the caller.
        /// </summary>
        public static void Run(Action eventHandler, Action finallyAction)
        {
            try
            {
                if (eventHandler != null)
                {
                    eventHandler();
                }
            }
            catch (Win32Exception ex)
            {
                if (ex.ErrorCode == -2147467259)
                {
                    NcSplashScreen.Stop();
                    ANcFactory.Instance().CreateInfoMessageBox(ex.Message);
                }
            }
            catch (PermissionException ex)
            {
                HandleBasicPermissionException(ex);
            }
            catch (ClientApplicationException ex)
            {
                HandleBasicClientApplicationException(ex);
            }
            catch (ServerApplicationException ex)
            {
                HandleBasicServerApplicationException(ex);
            }
            catch (Exception ex)
            {
                HandleBasicException(ex);
            }
            finally
            {
                NcSplashScreen.Stop();
                if (finallyAction!=null)
                {
                    finallyAction.Invoke();
                }
            }
        }

        /// <summary>
        /// Stops the splash, resets the cursor to Default and shows a message in the same way as
        /// HandleBasicException; then calls the failure callback, if any, with null sender and
        /// args, and returns false so Run reports failure.
        /// </summary>
        private static bool HandleException(EventHandler exceptionEventHandler, Exception ex)
        {
            NcSplashScreen.Stop();
            Cursor.Current = Cursors.Default;

            if ((ex.InnerException as BusinessException) != null)
            {
                string localizedMessage = LocalizationManager.GetLocalizedText(((BusinessException)ex.InnerException).Key);

                if (string.IsNullOrEmpty(localizedMessage))
                {
                    localizedMessage = ex.InnerException.Message;
                }

                System.Windows.Forms.MessageBox.Show(localizedMessage);
            }
            else
            {
                ANcFactory.Instance().CreateSuperMessageBox(ex.Message, ex);
            }

            if (exceptionEventHandler != null)
            {
                exceptionEventHandler(null, null);
            }
            return false;
        }

        /// <summary>
        /// Unlike HandleBasicServerApplicationException, this shows CreateSuperMessageBox with the
        /// exception rather than an info box.
        /// </summary>
        private static bool HandleServerApplicationException(EventHandler exceptionEventHandler, ServerApplicationException ex)
        {
            NcSplashScreen.Stop();
            Cursor.Current = Cursors.Default;

            ANcFactory.Instance().CreateSuperMessageBox(ex.Message, ex);

            if (exceptionEventHandler != null)
            {
                exceptionEventHandler(null, null);
            }
            return false;
        }

        /// <summary>
        /// Shows the message in a plain MessageBox instead of the factory's info box used by the
        /// basic handler.
        /// </summary>
        private static bool HandleClientApplicationException(EventHandler exceptionEventHandler, ClientApplicationException ex)
        {
            NcSplashScreen.Stop();
            Cursor.Current = Cursors.Default;

            System.Windows.Forms.MessageBox.Show(ex.Message);

            if (exceptionEventHandler != null)
            {
                exceptionEventHandler(null, null);
            }
            return false;
        }

        /// <summary>
        /// Builds the same concatenated localized text as HandleBasicPermissionException but shows
        /// it in CreateSuperMessageBox; the exception comes first in the parameters, unlike the
        /// other Handle methods.
        /// </summary>
        private static bool HandlePermissionException(PermissionException ex, EventHandler exceptionEventHandler)
        {
            NcSplashScreen.Stop();
            Cursor.Current = Cursors.Default;

            string message = string.Concat(LocalizationManager.GetLocalizedText(ex.GetType().Name), ex.Message);
            ANcFactory.Instance().CreateSuperMessageBox(message, ex);

            if (exceptionEventHandler != null)
            {
                exceptionEventHandler(null, null);
            }
            return false;
        }
    }
}

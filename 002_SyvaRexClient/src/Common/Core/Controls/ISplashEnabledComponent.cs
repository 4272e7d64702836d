namespace SyvaRex.Client.Common.Core.Controls
{
    /// <summary>
    /// A form or control that shows the wait splash while its presenter works.
    /// </summary>
    public interface ISplashEnabledComponent
    {
        void StartSplash();

        void StartSplash(string waitingText);

        void StopSplash();
    }
}

using System;
using System.Timers;
using System.Net;
using System.Net.Sockets;

namespace SyvaRex.Client.Controls.Dx.Common.Utils {
    /// <summary>
    /// Process-wide singleton that polls reachability on a timer and raises an event only on a
    /// state transition.
    /// </summary>
    public class NetworkConnectionChecker {
        private static NetworkConnectionChecker _Instance;

        /// <summary>
        /// Value is in milliseconds: 60000 means one check per minute.
        /// </summary>
        private static long Interval = 60000;
        /// <summary>
        /// Starts as available, so the first check fires the event only if it finds the connection
        /// down.
        /// </summary>
        private bool _NetworkConnectionAvailable = true;

        /// <summary>
        /// Event that gets fired whenever the connection switches
        /// between off/on. Indicates a change in connectionStatus. 
        /// </summary>
        public event EventHandler FireConnectionStatusHasChanged;


        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <returns></returns>
        public static NetworkConnectionChecker Instance() {
            // Not synchronized; concurrent first calls can create and start more than one
            // instance.
            if (_Instance == null) {
                _Instance = new NetworkConnectionChecker();
                _Instance.Start();
            }

            return _Instance;
        }


        /// <summary>
        /// Starts the timer
        /// </summary>
        public void Start() {
            // The timer is held only in a local variable, and each call to Start adds another
            // independent timer.
            System.Timers.Timer timer = new System.Timers.Timer();
            timer.Interval = Interval;
            timer.Enabled = true;
            timer.AutoReset = true;
            timer.Elapsed += new ElapsedEventHandler(OnTimeElapsed);
            timer.Start();
        }


        /// <summary>
        /// Handle the timesElapsed event of the timer.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTimeElapsed(object sender, ElapsedEventArgs e) {
            // Elapsed runs on a thread-pool thread, so handlers that touch UI controls must
            // marshal to the UI thread.
            CheckConnection();
        }


        /// <summary>
        /// Checks if we have a connection to the internet
        /// </summary>
        private void CheckConnection() {
            try {
                // A successful TCP connection to port 80 counts as online.
                TcpClient client = new TcpClient("www.google.com", 80);
                client.Close();
                IPHostEntry heserver = Dns.GetHostEntry("www.google.com");

                if (_NetworkConnectionAvailable == false) {
                    _NetworkConnectionAvailable = true;

                    //fire event to indivate, that the connectionstatus has changed
                    if (FireConnectionStatusHasChanged != null) {
                        FireConnectionStatusHasChanged(this, null);
                    }
                }
            }
            catch(Exception) {
                try {
                    // When the TCP connect fails, a successful DNS lookup still counts as online,
                    // so only a failure of both marks the connection down.
                    IPHostEntry heserver = Dns.GetHostEntry("www.google.com");

                    if (_NetworkConnectionAvailable == false) {
                        _NetworkConnectionAvailable = true;
                        //fire event to indivate, that the connectionstatus has changed
                        if (FireConnectionStatusHasChanged != null) {
                            FireConnectionStatusHasChanged(this, null);
                        }
                    }
                }
                catch (System.Exception) {
                    if (_NetworkConnectionAvailable == true) {
                        _NetworkConnectionAvailable = false;
                        //fire event to indivate, that the connectionstatus has changed
                        if (FireConnectionStatusHasChanged != null) {
                            FireConnectionStatusHasChanged(this, null);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Gets wether we have a connection from the internet to our
        /// own network or not.
        /// </summary>
        public bool NetworkConnectionAvailable {
            get {
                return _NetworkConnectionAvailable;
            }
        }
    }
}

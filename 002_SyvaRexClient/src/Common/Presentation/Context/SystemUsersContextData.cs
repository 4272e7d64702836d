namespace SyvaRex.Client.Common.Presentation.Context {

    /// <summary>
    /// Plain holder for user fields passed between screens; the password is kept as given in a
    /// settable property.
    /// </summary>
    public class SystemUsersContextData {

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public SystemUsersContextData(string firstName,
                                      string lastName,
                                      string username,
                                      string password,
                                      string email,
                                      bool isSuperuser,
                                      int authenticationType) {
            FirstName = firstName;
            LastName = lastName;
            Username = username;
            Password = password;
            Email = email;
            IsSuperuser = isSuperuser;
            // No value is checked; nulls and any integer authentication type are stored unchanged.
            AuthenticationType = authenticationType;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets first name.
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets/sets last name.
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Gets/sets username.
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Gets/sets Password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets/sets email.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets/sets admin flag.
        /// </summary>
        public bool IsSuperuser { get; set; }

        /// <summary>
        /// Gets/sets authentication type.
        /// </summary>
        public int AuthenticationType { get; set; }

        #endregion
        
    }
}

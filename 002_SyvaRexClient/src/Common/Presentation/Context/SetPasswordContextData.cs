/*
 * Holds a user id with the old and new password; because the constructor is private, callers get
 * it only wrapped in a ContextData through CreateContextData.
 */
namespace SyvaRex.Client.Common.Presentation.Context
{
    public class SetPasswordContextData : AValueHolder
    {
        public object UserId { get; set; }
        public string NewPassword { get; set; }
        public string OldPassword { get; set; }

        private SetPasswordContextData(object idSystemUser, string oldPassword,string newPassword)
        {
            this.UserId = idSystemUser;
            this.OldPassword = oldPassword;
            this.NewPassword = newPassword;
        }

        /// <summary>
        /// Arguments pass through unchecked, so null or empty values are kept as given.
        /// </summary>
        public static ContextData CreateContextData(object idSystemUser,string oldPassword, string newPassword)
        {
            return new ContextData(new SetPasswordContextData(idSystemUser,oldPassword,newPassword));
        }
    }
}

namespace SyvaRex.Client.Common
{
    /// <summary>
    /// Localisation keys of the texts each application gives about itself (about box and login
    /// form). The texts live in the application's own resources.
    /// </summary>
    public static class ApplicationConstants
    {
        public const string LocalizationKeyProjectName = "ProjectName";
        public const string LocalizationKeyProducerName = "ProducerName";
        public const string LocalizationKeyCustomerName = "CustomerName";
        public const string LocalizationKeyLoginSubTitle = "LoginSubTitle";
        public const string LocalizationKeyLoginFooter = "LoginFooter";
    }
}

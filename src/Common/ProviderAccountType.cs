namespace com.renranex.MoneyMessage.Common
{
    /// <summary>
    /// How the service finds the receiver of a payment.
    /// </summary>
    public enum ProviderAccountType : byte
    {
        EmailAddress
    }
}

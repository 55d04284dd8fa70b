namespace com.renranex.MoneyMessage.OutlookAddin.Messaging
{
    /// <summary>
    /// A received mail as the add-in reads it, with its money message when it has one.
    /// </summary>
    public class Mail
    {
        public Mail(bool hasMoneyMessage)
        {
            HasMoneyMessage = hasMoneyMessage;
        }

        public bool HasMoneyMessage { get; }
        public Outlook.MoneyAttachment MoneyAttachment { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public string SenderMail { get; set; }
    }
}

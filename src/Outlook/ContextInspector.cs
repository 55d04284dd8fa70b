namespace com.renranex.MoneyMessage.OutlookAddin.Outlook
{
    /// <summary>
    /// An open item as OutlookContext hands it out.
    /// </summary>
    public abstract class ContextInspector
    {
    }
}

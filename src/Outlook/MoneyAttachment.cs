namespace com.renranex.MoneyMessage.OutlookAddin.Outlook
{
    /// <summary>
    /// A received money file: the attachment's name and the money file read from it.
    /// </summary>
    public class MoneyAttachment
    {
        public MoneyAttachment(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; }
        public MoneyFile Obj { get; private set; }

        public void SetObj(MoneyFile obj)
        {
            Obj = obj;
        }
    }
}

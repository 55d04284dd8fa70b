using System.IO;
using Microsoft.Office.Interop.Outlook;

namespace com.renranex.MoneyMessage.OutlookAddin.Outlook
{
    internal static class AttachmentExtensions
    {
        /// <summary>
        /// Saves the attachment into the add-in's temp folder and returns the file's path.
        /// </summary>
        public static string SaveAsTempFile(this Attachment attachment)
        {
            Directory.CreateDirectory(Utils.GetTempPath());
            var path = Path.Combine(Utils.GetTempPath(), attachment.FileName);
            attachment.SaveAsFile(path);
            return path;
        }
    }
}

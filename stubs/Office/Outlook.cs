// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook), which only Outlook itself can
// provide: plain classes with just the members MoneyMessage and the stand-in Outlook program call, keeping
// mails, recipients and attachments in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlAttachmentType { olByValue = 1 }

    public enum OlBodyFormat { olFormatPlain = 1, olFormatHTML = 2 }

    public delegate void ApplicationEvents_11_ItemSendEventHandler(object Item, ref bool Cancel);

    public delegate void ApplicationEvents_11_QuitEventHandler();

    public class Application
    {
        public Application(Recipient currentUser)
        {
            Session = new NameSpace { CurrentUser = currentUser };
        }

        public NameSpace Session { get; }
        public Inspector Inspector { get; set; }
        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;
        public event ApplicationEvents_11_QuitEventHandler Quit;

        public Inspector ActiveInspector()
        {
            return Inspector;
        }

        /// <summary>Raises ItemSend as Outlook does before a mail leaves; returns whether a handler cancelled it.</summary>
        public bool Send(object item)
        {
            var cancel = false;
            ItemSend?.Invoke(item, ref cancel);
            return cancel;
        }

        public void RaiseQuit()
        {
            Quit?.Invoke();
        }
    }

    public class NameSpace
    {
        public Recipient CurrentUser { get; set; }
    }

    public class Inspector
    {
        public object CurrentItem { get; set; }
    }

    public class PropertyAccessor
    {
        private const string PrSmtpAddress = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
        private readonly string _smtpAddress;

        public PropertyAccessor(string smtpAddress)
        {
            _smtpAddress = smtpAddress;
        }

        public dynamic GetProperty(string schemaName)
        {
            // This stub answers only this one property and throws ArgumentException for any other,
            // where Outlook raises a COM error for a property it cannot read.
            if (schemaName != PrSmtpAddress) throw new ArgumentException("Unknown property " + schemaName);
            return _smtpAddress;
        }
    }

    public class AddressEntry
    {
        public AddressEntry(string name, string smtpAddress)
        {
            Name = name;
            PropertyAccessor = new PropertyAccessor(smtpAddress);
        }

        public string Name { get; }
        public PropertyAccessor PropertyAccessor { get; }
    }

    public class Recipient
    {
        public Recipient(string name, string smtpAddress, string entryId)
        {
            Name = name;
            EntryID = entryId;
            AddressEntry = new AddressEntry(name, smtpAddress);
        }

        public string Name { get; }
        public string EntryID { get; }
        public AddressEntry AddressEntry { get; }
        public PropertyAccessor PropertyAccessor => AddressEntry.PropertyAccessor;
    }

    /// <summary>Outlook's collections count from 1.</summary>
    public class Recipients : IEnumerable
    {
        private readonly List<Recipient> _items = new List<Recipient>();
        public int Count => _items.Count;
        public Recipient this[int index] => _items[index - 1];

        public Recipient Add(string address)
        {
            var recipient = new Recipient(address, address, null);
            _items.Add(recipient);
            return recipient;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class Attachment
    {
        private readonly byte[] _content;

        public Attachment(string fileName, string displayName, byte[] content)
        {
            FileName = fileName;
            DisplayName = displayName;
            _content = content;
        }

        public string FileName { get; }
        public string DisplayName { get; }

        public void SaveAsFile(string path)
        {
            File.WriteAllBytes(path, _content);
        }
    }

    public class Attachments : IEnumerable
    {
        private readonly List<Attachment> _items = new List<Attachment>();
        public int Count => _items.Count;
        public Attachment this[int index] => _items[index - 1];

        /// <summary>By value: the file is copied into the mail; Position counts from 1.</summary>
        public Attachment Add(object Source, object Type, object Position, object DisplayName)
        {
            // Type is ignored: the stub always copies the file's bytes, as Outlook does for
            // olByValue.
            var path = (string)Source;
            var attachment = new Attachment(Path.GetFileName(path), (string)DisplayName, File.ReadAllBytes(path));
            // Here Position sets the place in the list, while Outlook uses it only for rich text
            // mails, as the place of the attachment in the body text.
            _items.Insert(Math.Min(Convert.ToInt32(Position) - 1, _items.Count), attachment);
            return attachment;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class MailItem
    {
        private string _htmlBody;
        public Recipients Recipients { get; } = new Recipients();
        public Attachments Attachments { get; } = new Attachments();
        public OlBodyFormat BodyFormat { get; set; } = OlBodyFormat.olFormatPlain;
        public string Subject { get; set; }
        public AddressEntry Sender { get; set; }
        public string Body { get; set; }

        /// <summary>Like Outlook, setting the HTML body also sets Body to its text.</summary>
        public string HTMLBody
        {
            get => _htmlBody;
            set
            {
                _htmlBody = value;
                Body = WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(value ?? "", "<br ?/?>", "\n"), "<[^>]*>", ""));
            }
        }
    }
}

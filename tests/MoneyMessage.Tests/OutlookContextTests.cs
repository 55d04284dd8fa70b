/*
 * Checks how OutlookContext turns a received MailItem into the add-in's mail fields. The tests
 * cover which money attachment is chosen when there are several, a money message embedded as
 * HTML-escaped JSON in the body, and the exception raised for an unreadable attachment. Received
 * builds each mail from pairs of file name and content, writing every file to the temp directory
 * before attaching it.
 */
using System;
using System.IO;
using com.renranex.MoneyMessage.OutlookAddin;
using com.renranex.MoneyMessage.OutlookAddin.Office;
using com.renranex.MoneyMessage.OutlookAddin.Outlook;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace MoneyMessage.Tests
{
    [Collection("Outlook")]
    public class OutlookContextTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so every test gets a fresh context.
        /// </summary>
        private readonly OutlookContext _context = new OutlookContext(new Config(new Recipient("Ann", "ann@example.com", "E1")));

        /// <summary>
        /// The arguments are name and content pairs; an odd count would index past the end at i +
        /// 1.
        /// </summary>
        private static MailItem Received(params string[] attachments)
        {
            var mail = new MailItem { Subject = "Thanks", Body = "Hello", Sender = new AddressEntry("Bob", "bob@example.com") };
            for (var i = 0; i < attachments.Length; i += 2)
            {
                var path = Path.Combine(Path.GetTempPath(), attachments[i]);
                File.WriteAllText(path, attachments[i + 1]);
                // Position 1, with the file name as the display name.
                mail.Attachments.Add(path, OlAttachmentType.olByValue, 1, attachments[i]);
            }

            return mail;
        }

        [Fact]
        public void GetMail_TakesFormat1AttachmentBeforeOtherMoneyFiles()
        {
            var tip = new MoneyFile(new Money(2m, "XRP"), "ann@example.com");
            // The first name follows the "amount currency receiver uuid.mmi" pattern; "old.mmi" is
            // a second valid money file of 9 XRP. The test expects the uuid of the first.
            var mail = Received($"2 XRP ann@example.com {tip.Uuid:N}.mmi", tip.ToJson(), "old.mmi", new MoneyFile(new Money(9m, "XRP"), "x@example.com").ToJson());

            var read = _context.GetMail(mail);

            Assert.True(read.HasMoneyMessage);
            Assert.Equal(tip.Uuid, read.MoneyAttachment.Obj.Uuid);
            Assert.Equal("bob@example.com", read.SenderMail);
            Assert.Equal("Thanks", read.Subject);
            Assert.Equal("Hello", read.Message);
            Assert.IsType<OutlookInspector>(_context.CreateInspector(mail));
        }

        [Fact]
        public void GetMail_ReadsMoneyMessageFromHtmlBody()
        {
            var mail = Received();
            mail.HTMLBody = "<html><body><p>{&quot;formatversion&quot;: 1, &quot;uuid&quot;: &quot;" + Guid.NewGuid().ToString("N") +
                "&quot;, &quot;createdutc&quot;: &quot;2026-12-13T18:05:03.123Z&quot;, &quot;amount&quot;: 3, &quot;currency&quot;: &quot;USD&quot;, " +
                "&quot;receiver&quot;: &quot;ann@example.com&quot;, &quot;message&quot;: &quot;For lunch&quot;}</p></body></html>";

            var read = _context.GetMail(mail);

            Assert.True(read.HasMoneyMessage);
            Assert.Equal("3 USD -> ann@example.com", read.MoneyAttachment.Obj.ToString());
            Assert.Equal("For lunch", read.Message);
        }

        [Fact]
        public void GetMail_BrokenAttachment_ThrowsOfficeException()
        {
            // The name matches the money-file pattern but the content is not JSON.
            var mail = Received($"2 XRP ann@example.com {Guid.NewGuid():N}.mmi", "not a money file");

            var ex = Assert.Throws<OfficeException>(() => _context.GetMail(mail));

            Assert.StartsWith("MoneyMessage", ex.Message);
        }
    }
}

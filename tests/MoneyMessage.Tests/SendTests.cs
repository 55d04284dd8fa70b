/*
 * Runs the send flow end to end against the local service. It covers paying tips on send, refusing
 * a tip the balance cannot cover, and what happens after a payment error: answering No cancels the
 * send, and answering Yes sends the mail without paying again.
 */
using com.renranex.MoneyMessage.OutlookAddin;
using Xunit;

namespace MoneyMessage.Tests
{
    [Collection("Outlook")]
    public class SendTests
    {
        [Fact]
        public void Send_PaysEachTipInXrp_AndMailWithoutTipsGoesOut()
        {
            var outlook = Outlook.Start(withAccount: true);
            outlook.WaitForRates();
            outlook.Run("compose plain bob@example.com");
            Assert.Equal("sent", outlook.Run("send"));

            outlook.Run("compose html bob@example.com");
            outlook.Run("click cmdAppendTip");
            // 2 USD at the rate of 0.5 is 4 XRP, plus the default 1 XRP tip, is 5 XRP: 100 - 5 =
            // 95.
            outlook.Run("click cmdTipSpecificAmount", "set txtAmount 2", "set cboCurrency USD", "press OK");

            Assert.Equal("sent", outlook.Run("send"));
            Assert.Equal(95m, outlook.Balance());
        }

        [Fact]
        public void Send_BalanceTooSmall_ShowsItAndCancels()
        {
            var outlook = Outlook.Start(withAccount: true, balance: 5m);
            outlook.Run("compose html bob@example.com");
            // Balance 5, tip 6 XRP, so sending must stop, show both amounts, and leave the balance
            // unchanged.
            outlook.Run("click cmdTipSpecificAmount", "set txtAmount 6", "press OK");

            Assert.Equal("send cancelled", outlook.Run("send", "dialog", "press OK"));
            Assert.Contains(string.Format(Res.AddIn_SendMoney_BalanceToSmall, "5 XRP", "6 XRP"), outlook.AllDialogs);
            Assert.Equal(5m, outlook.Balance());
        }

        [Fact]
        public void Send_ServiceError_NoCancels_YesSendsAnyway_PaidTipsNotPaidAgain()
        {
            var outlook = Outlook.Start(withAccount: true);
            outlook.Run("compose html bob@example.com");
            outlook.Run("click cmdTipSpecificAmount", "set txtAmount 2", "press OK");
            outlook.Run("click cmdAppendTip");
            // Leaves 2.5 XRP. After the send, the balance is 1.5, so 1 was paid and the tip of 2
            // was refused with the message.
            outlook.Pay(97.5m);

            Assert.Equal("send cancelled", outlook.Run("send", "dialog", "press No"));
            Assert.Contains("too small to send 2", outlook.AllDialogs);
            Assert.Equal(1.5m, outlook.Balance());
            // Yes sends the mail; the balance stays 1.5, so the tip that was already paid is not
            // paid twice.
            Assert.Equal("sent", outlook.Run("send", "press Yes"));
            Assert.Equal(1.5m, outlook.Balance());
        }
    }
}

namespace com.renranex.MoneyMessage.OutlookAddin {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Res {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Res() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("com.renranex.MoneyMessage.OutlookAddin.Res", typeof(Res).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AddIn_AccountNotLoaded {
            get {
                return ResourceManager.GetString("AddIn_AccountNotLoaded", resourceCulture);
            }
        }
        
        internal static string AddIn_MaxSendAmount {
            get {
                return ResourceManager.GetString("AddIn_MaxSendAmount", resourceCulture);
            }
        }
        
        internal static string AddIn_NoRecipients {
            get {
                return ResourceManager.GetString("AddIn_NoRecipients", resourceCulture);
            }
        }
        
        internal static string AddIn_SendMoney_BalanceToSmall {
            get {
                return ResourceManager.GetString("AddIn_SendMoney_BalanceToSmall", resourceCulture);
            }
        }
        
        internal static string AddIn_SendMoney_Messages {
            get {
                return ResourceManager.GetString("AddIn_SendMoney_Messages", resourceCulture);
            }
        }
        
        internal static string cmdAppendTip_BalanceUnknown {
            get {
                return ResourceManager.GetString("cmdAppendTip_BalanceUnknown", resourceCulture);
            }
        }
        
        internal static string cmdAppendTip_ScreenTip {
            get {
                return ResourceManager.GetString("cmdAppendTip_ScreenTip", resourceCulture);
            }
        }
        
        internal static string cmdAppendTip_SuperTip {
            get {
                return ResourceManager.GetString("cmdAppendTip_SuperTip", resourceCulture);
            }
        }
        
        internal static string cmdSettings_ScreenTip {
            get {
                return ResourceManager.GetString("cmdSettings_ScreenTip", resourceCulture);
            }
        }
        
        internal static string CreateAccount_Twitter {
            get {
                return ResourceManager.GetString("CreateAccount_Twitter", resourceCulture);
            }
        }
        
        internal static string MailTextAppender_InfoTextLine1 {
            get {
                return ResourceManager.GetString("MailTextAppender_InfoTextLine1", resourceCulture);
            }
        }
        
        internal static string MailTextAppender_InfoTextLine2 {
            get {
                return ResourceManager.GetString("MailTextAppender_InfoTextLine2", resourceCulture);
            }
        }
        
        internal static string MailTextAppender_InfoTextUrl {
            get {
                return ResourceManager.GetString("MailTextAppender_InfoTextUrl", resourceCulture);
            }
        }
        
        internal static string Settings_MailInvalid {
            get {
                return ResourceManager.GetString("Settings_MailInvalid", resourceCulture);
            }
        }
    }
}

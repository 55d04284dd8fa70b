/*
 * Loads icons embedded in the assembly by resource name. Each property read builds a new Icon from
 * a fresh stream, so every caller gets its own instance.
 */
using System.Drawing;

namespace com.renranex.MoneyMessage.OutlookAddin.Properties
{
    /// <summary>
    /// The icons, embedded beside this file.
    /// </summary>
    internal static class Resources
    {
        internal static Icon ProductIcon => Load("ProductIcon");

        internal static Icon Settings => Load("Settings");

        private static Icon Load(string name)
        {
            return new Icon(typeof(Resources).Assembly.GetManifestResourceStream($"com.renranex.MoneyMessage.OutlookAddin.Properties.{name}.ico"));
        }
    }
}

/*
 * Reads an embedded resource of this assembly as text, looked up by its manifest name.
 */
using System;
using System.IO;
using System.Reflection;

namespace com.renranex.MoneyMessage.OutlookAddin
{
    public static class ResourceReader
    {
        public static string ReadText(string resourceName)
        {
            var assembly = Assembly.GetExecutingAssembly();

            string[] names = assembly.GetManifestResourceNames();
            for (int i = 0; i < names.Length; i++)
            {
                // Names are compared whole but ignoring case, so the full manifest name is needed.
                // The first match is read to the end.
                if (string.Compare(resourceName, names[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(names[i])))
                    {
                        if (reader != null)
                            return reader.ReadToEnd();
                    }
                }
            }
            // No match gives null.
            return null;
        }
    }
}

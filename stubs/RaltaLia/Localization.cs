// STAND-IN: the suite's localization services, written from what GalroTix calls.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Localization
{
    /// <summary>A window or panel that translates its controls with its own resources.</summary>
    public interface ITranslatableContainer
    {
        ResourceManager GetRessMgr();
    }

    /// <summary>The language of the suite and the translation ids of its windows.</summary>
    public static class LVLanguage
    {
        private static string language = "en";

        /// <summary>Container (window) to its LVLanguagePropertyProvider.</summary>
        public static Hashtable LanguagePropertyProviderHashtable = Hashtable.Synchronized(new Hashtable());

        public static string GetLanguage()
        {
            return language;
        }

        /// <summary>Selects the language and retranslates every loaded window.</summary>
        public static void SetLanguage(string newLanguage)
        {
            language = newLanguage;
            CultureInfo culture = CultureInfo.CreateSpecificCulture(newLanguage);
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            foreach (LVForm form in LVForm.LoadedForms)
            {
                LVForm target = form;
                if (target.IsDisposed) continue;
                Action translate = () =>
                {
                    Thread.CurrentThread.CurrentUICulture = culture;
                    target.OnTranslate(target, EventArgs.Empty);
                };
                if (target.InvokeRequired) target.Invoke(translate);
                else translate();
            }
        }

        /// <summary>The assembly's Resources.Translation.Strings resources.</summary>
        public static ResourceManager GetTranslateResManager(Assembly assembly)
        {
            const string suffix = ".Resources.Translation.Strings.resources";
            string name = assembly.GetManifestResourceNames().First(n => n.EndsWith(suffix));
            return new ResourceManager(name.Substring(0, name.Length - ".resources".Length), assembly);
        }
    }
}

namespace RaltaLia.Localization.Data
{
    /// <summary>A bag of properties shown in a property grid.</summary>
    public class PropertyBag
    {
    }
}

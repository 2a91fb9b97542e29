// STAND-IN: the suite's form bases, menus, extender providers, property grid and data-table
// records, written from what GalroTix calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// Form base of the suite's windows and docked panels: help provider and translation.
    /// </summary>
    public class LVForm : Form
    {
        private static readonly List<LVForm> loadedForms = new List<LVForm>();

        protected HelpProvider mHelpProvider = new HelpProvider();

        /// <summary>The windows whose Load has run, which LVLanguage.SetLanguage retranslates.</summary>
        internal static LVForm[] LoadedForms
        {
            get { lock (loadedForms) return loadedForms.ToArray(); }
        }

        protected override void OnLoad(EventArgs e)
        {
            lock (loadedForms) if (!loadedForms.Contains(this)) loadedForms.Add(this);
            base.OnLoad(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (!RecreatingHandle) lock (loadedForms) loadedForms.Remove(this);
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Applies the translation ids that this window registered in
        /// LVLanguage.LanguagePropertyProviderHashtable, with its resource manager.
        /// </summary>
        public virtual void OnTranslate(object sender, EventArgs e)
        {
            LVLanguagePropertyProvider provider = LVLanguage.LanguagePropertyProviderHashtable[this] as LVLanguagePropertyProvider;
            if (provider == null) return;
            ITranslatableContainer container = this as ITranslatableContainer;
            ResourceManager resources = container != null
                ? container.GetRessMgr()
                : LVLanguage.GetTranslateResManager(GetType().Assembly);
            foreach (KeyValuePair<object, string> pair in provider.TranslationIds)
            {
                string text = resources.GetString(pair.Value);
                if (text == null) continue;
                if (pair.Key is Control) LVThreadSafe.SetText((Control)pair.Key, text);
                else if (pair.Key is MenuItem) ((MenuItem)pair.Key).Text = text;
            }
        }
    }

    /// <summary>Main window of an instrument module.</summary>
    public class LVModuleForm : LVForm
    {
        /// <summary>Finishes the window: translates it.</summary>
        protected virtual void Initialize()
        {
            OnTranslate(this, EventArgs.Empty);
        }

        protected virtual void OnMenuItemClick(object sender, EventArgs e)
        {
        }

        protected virtual void OnMenuPopUp(object sender, EventArgs e)
        {
        }

        internal void RaiseMenuItemClick(object sender, EventArgs e)
        {
            OnMenuItemClick(sender, e);
        }

        internal void RaiseMenuPopUp(object sender, EventArgs e)
        {
            OnMenuPopUp(sender, e);
        }
    }

    public class LVModuleMenuEventArgs : EventArgs
    {
        public LVModuleMenuEventArgs(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }
    }

    /// <summary>Main menu whose items report to the module form by their ids.</summary>
    public class LVModuleMenu : MainMenu
    {
        public LVIdPropertyProvider IdProvider { get; set; }

        /// <summary>
        /// Routes each item's Click and Popup to the form's OnMenuItemClick and OnMenuPopUp, with
        /// the item's id.
        /// </summary>
        public void EnableItemEvents()
        {
            EnableItemEvents(MenuItems);
        }

        private void EnableItemEvents(Menu.MenuItemCollection items)
        {
            foreach (MenuItem item in items)
            {
                string id = IdProvider.GetId(item);
                if (id != null)
                {
                    item.Click += (sender, e) => ((LVModuleForm)GetForm()).RaiseMenuItemClick(sender, new LVModuleMenuEventArgs(id));
                    item.Popup += (sender, e) => ((LVModuleForm)GetForm()).RaiseMenuPopUp(sender, new LVModuleMenuEventArgs(id));
                }
                EnableItemEvents(item.MenuItems);
            }
        }
    }

    /// <summary>Gives menu items and controls a command id.</summary>
    [ProvideProperty("Id", typeof(object))]
    public class LVIdPropertyProvider : Component, IExtenderProvider
    {
        private readonly Dictionary<object, string> ids = new Dictionary<object, string>();

        public LVIdPropertyProvider(IContainer container)
        {
            container.Add(this);
        }

        public bool CanExtend(object extendee)
        {
            return extendee is MenuItem || extendee is Control;
        }

        public string GetId(object item)
        {
            string id;
            return ids.TryGetValue(item, out id) ? id : null;
        }

        public void SetId(object item, string id)
        {
            ids[item] = id;
        }
    }

    /// <summary>Gives menu items and controls a translation id (a key of the container's resources).</summary>
    [ProvideProperty("TranslationID", typeof(object))]
    public class LVLanguagePropertyProvider : Component, IExtenderProvider
    {
        private readonly Dictionary<object, string> translationIds = new Dictionary<object, string>();

        public LVLanguagePropertyProvider(IContainer container)
        {
            container.Add(this);
        }

        internal IEnumerable<KeyValuePair<object, string>> TranslationIds
        {
            get { return translationIds; }
        }

        public bool CanExtend(object extendee)
        {
            return extendee is MenuItem || extendee is Control;
        }

        public string GetTranslationID(object item)
        {
            string id;
            return translationIds.TryGetValue(item, out id) ? id : null;
        }

        public void SetTranslationID(object item, string id)
        {
            translationIds[item] = id;
        }
    }

    public class LVPropertyGrid : PropertyGrid
    {
        /// <summary>Redraws the settings, keeping the selected row selected.</summary>
        public override void Refresh()
        {
            GridItem selected = SelectedGridItem;
            string name = selected == null || selected.PropertyDescriptor == null ? null : selected.PropertyDescriptor.Name;
            base.Refresh();
            if (name == null || SelectedGridItem == null) return;
            GridItem root = SelectedGridItem;
            while (root.Parent != null) root = root.Parent;
            GridItem row = Find(root, name);
            if (row != null) SelectedGridItem = row;
        }

        private static GridItem Find(GridItem item, string name)
        {
            if (item.PropertyDescriptor != null && item.PropertyDescriptor.Name == name) return item;
            foreach (GridItem child in item.GridItems)
            {
                GridItem row = Find(child, name);
                if (row != null) return row;
            }
            return null;
        }

        /// <summary>Moves the splitter between the names and the values to x pixels.</summary>
        public void SetSpitterTo(int x)
        {
            foreach (Control child in Controls)
            {
                PropertyInfo splitter = child.GetType().GetProperty("SplitterLocation", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (splitter != null) splitter.SetValue(child, x, null);
            }
        }
    }

    /// <summary>Header of one column of the host's data table.</summary>
    [Serializable]
    public class LVRecordSetting
    {
        public LVRecordSetting()
        {
        }

        public LVRecordSetting(string instrument, string name, string unit, string format)
        {
            Instrument = instrument;
            Name = name;
            Unit = unit;
            Format = format;
        }

        public string Instrument { get; set; }
        public string Name { get; set; }
        public string Unit { get; set; }
        public string Format { get; set; }
    }

    /// <summary>Value of one column of the host's data table.</summary>
    [Serializable]
    public class LVRecordData
    {
        public LVRecordData()
        {
        }

        public LVRecordData(string instrument, string name, float value)
        {
            Instrument = instrument;
            Name = name;
            Value = value;
        }

        public string Instrument { get; set; }
        public string Name { get; set; }
        public float Value { get; set; }
    }
}

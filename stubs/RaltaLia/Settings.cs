// STAND-IN: the suite's settings framework (settings objects shown in a property grid), written
// from what GalroTix calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace RaltaLia.Settings
{
    public enum StartStopStatus { STOP, START }

    public delegate void SettingsHandler(object sender, SettingEventArgs args);

    public class SettingEventArgs : EventArgs
    {
        public SettingEventArgs(SettingItem setting)
        {
            Setting = setting;
        }

        public SettingItem Setting { get; private set; }
    }

    /// <summary>Makes a property a setting: its resources, category order, category key and name key.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TranslationAttribute : Attribute
    {
        public TranslationAttribute(string resources, int categoryOrder, string categoryKey, string nameKey)
        {
            Resources = resources;
            CategoryOrder = categoryOrder;
            CategoryKey = categoryKey;
            NameKey = nameKey;
        }

        public string Resources { get; private set; }
        public int CategoryOrder { get; private set; }
        public string CategoryKey { get; private set; }
        public string NameKey { get; private set; }
    }

    /// <summary>Range and display format of a numeric setting; exclusive leaves the bounds out.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValidationAttribute : Attribute
    {
        public ValidationAttribute(Type type, object min, object max, string format, bool exclusive)
        {
            Min = min;
            Max = max;
            Format = format;
            Exclusive = exclusive;
        }

        public object Min { get; private set; }
        public object Max { get; private set; }
        public string Format { get; private set; }
        public bool Exclusive { get; private set; }
    }

    /// <summary>Coarse and fine steps of a numeric setting.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class StepAttribute : Attribute
    {
        public StepAttribute(object coarse, object fine)
        {
            Coarse = coarse;
            Fine = fine;
        }

        public object Coarse { get; private set; }
        public object Fine { get; private set; }
    }

    /// <summary>A converter that steps its setting with the mouse wheel.</summary>
    public interface IStepConverter
    {
        void MouseWheel(int delta, int x, int y, bool rapid, SettingItem setting);
    }

    /// <summary>One setting: a property of a Setting object, with how the grid shows it.</summary>
    public class SettingItem
    {
        private readonly Setting owner;
        private readonly PropertyInfo property;
        private readonly TranslationAttribute translation;
        private readonly Type converterType;
        private System.ComponentModel.TypeConverter converter;
        private bool visible = true;
        private bool readOnly;
        private string categoryKey;
        private string fixedDisplayName;

        internal SettingItem(Setting owner, PropertyInfo property, TranslationAttribute translation)
        {
            this.owner = owner;
            this.property = property;
            this.translation = translation;
            categoryKey = translation.CategoryKey;
            CategoryOrder = translation.CategoryOrder;
            Category = categoryKey;
            DisplayName = property.Name;
            ReadOnlyAttribute readOnlyAttribute = (ReadOnlyAttribute)Attribute.GetCustomAttribute(property, typeof(ReadOnlyAttribute));
            readOnly = readOnlyAttribute != null && readOnlyAttribute.IsReadOnly;
            TypeConverterAttribute converterAttribute = (TypeConverterAttribute)Attribute.GetCustomAttribute(property, typeof(TypeConverterAttribute));
            if (converterAttribute != null) converterType = Type.GetType(converterAttribute.ConverterTypeName);
            ValidationAttribute validation = (ValidationAttribute)Attribute.GetCustomAttribute(property, typeof(ValidationAttribute));
            if (validation != null)
            {
                Bottom = validation.Min;
                Up = validation.Max;
                Format = validation.Format;
                Exclusive = validation.Exclusive;
            }
            StepAttribute step = (StepAttribute)Attribute.GetCustomAttribute(property, typeof(StepAttribute));
            if (step != null)
            {
                CoarseStep = step.Coarse;
                FineStep = step.Fine;
            }
        }

        public event SettingsHandler SettingsChanged;

        public string Name { get { return property.Name; } }

        public string PropertyName { get { return property.Name; } }

        public Type PropertyType { get { return property.PropertyType; } }

        /// <summary>
        /// Writes the property, then raises SettingsChanged (every time, even for the same value)
        /// and the owner's RefreshNotification.
        /// </summary>
        public object Value
        {
            get { return property.GetValue(owner, null); }
            set
            {
                property.SetValue(owner, ToPropertyType(value), null);
                SettingsHandler handler = SettingsChanged;
                if (handler != null) handler(owner, new SettingEventArgs(this));
                owner.OnRefreshNotification();
            }
        }

        /// <summary>Only visible settings are shown in the grid.</summary>
        public bool Visible
        {
            get { return visible; }
            set { visible = value; owner.OnRefreshNotification(); }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; owner.OnRefreshNotification(); }
        }

        /// <summary>The values the grid offers for an enum setting; all of them when null.</summary>
        public object[] AllowedEnumValues { get; set; }

        /// <summary>Upper bound, from the Validation attribute unless set.</summary>
        public object Up { get; set; }

        /// <summary>Lower bound, from the Validation attribute unless set.</summary>
        public object Bottom { get; set; }

        internal bool Exclusive { get; private set; }

        public object FineStep { get; set; }

        public object CoarseStep { get; set; }

        /// <summary>Display format of a numeric setting.</summary>
        public string Format { get; set; }

        /// <summary>The converter type named by the property's TypeConverter attribute.</summary>
        public Type TypeConverter { get { return converterType; } }

        public System.ComponentModel.TypeConverter Converter
        {
            get
            {
                if (converter == null)
                {
                    if (converterType != null && typeof(System.ComponentModel.TypeConverter).IsAssignableFrom(converterType))
                        converter = converterType.GetConstructor(new[] { typeof(Type) }) != null
                            ? (System.ComponentModel.TypeConverter)Activator.CreateInstance(converterType, PropertyType)
                            : (System.ComponentModel.TypeConverter)Activator.CreateInstance(converterType);
                    else
                        converter = TypeDescriptor.GetConverter(PropertyType);
                }
                return converter;
            }
        }

        public string DisplayName { get; private set; }

        public string Category { get; private set; }

        /// <summary>Categories with a higher order come first in the grid.</summary>
        public int CategoryOrder { get; private set; }

        public void ChangeCategory(string text, string key, int order)
        {
            Category = text;
            categoryKey = key;
            CategoryOrder = order;
            owner.OnRefreshNotification();
        }

        /// <summary>Names the setting with text, in place of its translated name.</summary>
        public void SetDisplayName(string text)
        {
            fixedDisplayName = text;
            DisplayName = text;
            owner.OnRefreshNotification();
        }

        internal void Translate()
        {
            Assembly assembly = owner.GetType().Assembly;
            Category = Setting.GetText(assembly, translation.Resources, categoryKey) ?? Category;
            DisplayName = fixedDisplayName ?? Setting.GetText(assembly, translation.Resources, translation.NameKey) ?? Name;
        }

        /// <summary>True when value lies within Bottom..Up.</summary>
        internal bool InRange(double value)
        {
            if (Bottom != null && (Exclusive ? value <= Convert.ToDouble(Bottom) : value < Convert.ToDouble(Bottom))) return false;
            if (Up != null && (Exclusive ? value >= Convert.ToDouble(Up) : value > Convert.ToDouble(Up))) return false;
            return true;
        }

        private object ToPropertyType(object value)
        {
            if (value == null || PropertyType.IsInstanceOfType(value)) return value;
            if (PropertyType.IsEnum) return Enum.ToObject(PropertyType, value);
            return Convert.ChangeType(value, PropertyType, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A settings object: one SettingItem per property that has a TranslationAttribute. The
    /// property grid sees the visible items, named and grouped as translated.
    /// </summary>
    public abstract class Setting : ICustomTypeDescriptor
    {
        private static readonly Dictionary<string, ResourceManager> resourceManagers = new Dictionary<string, ResourceManager>();
        private readonly Dictionary<string, SettingItem> items = new Dictionary<string, SettingItem>();
        private readonly List<SettingItem> order = new List<SettingItem>();

        protected Setting()
        {
            foreach (PropertyInfo property in GetType().GetProperties())
            {
                TranslationAttribute translation = (TranslationAttribute)Attribute.GetCustomAttribute(property, typeof(TranslationAttribute));
                if (translation == null) continue;
                SettingItem item = new SettingItem(this, property, translation);
                items.Add(property.Name, item);
                order.Add(item);
            }
        }

        /// <summary>Raised when a setting's value or look changes, so the grid redraws.</summary>
        public event EventHandler RefreshNotification;

        public SettingItem this[string name]
        {
            get { return items[name]; }
        }

        public abstract void WriteSetting(string name);

        public abstract void WriteAllSettings();

        /// <summary>Translates the settings' names and categories to the current language.</summary>
        public void Translate()
        {
            foreach (SettingItem item in order) item.Translate();
            OnRefreshNotification();
        }

        /// <summary>The text of key in the named resources of the assembly, or null.</summary>
        public static string GetText(Assembly assembly, string resources, string key)
        {
            ResourceManager manager;
            lock (resourceManagers)
            {
                string id = assembly.FullName + "|" + resources;
                if (!resourceManagers.TryGetValue(id, out manager))
                {
                    manager = new ResourceManager(resources, assembly);
                    resourceManagers.Add(id, manager);
                }
            }
            return manager.GetString(key);
        }

        internal void OnRefreshNotification()
        {
            EventHandler handler = RefreshNotification;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        #region ICustomTypeDescriptor

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return new PropertyDescriptorCollection(
                order.Where(i => i.Visible).Select(i => (PropertyDescriptor)new SettingPropertyDescriptor(i)).ToArray());
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }

        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }

        public string GetComponentName() { return null; }

        public System.ComponentModel.TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }

        public EventDescriptor GetDefaultEvent() { return null; }

        public PropertyDescriptor GetDefaultProperty() { return null; }

        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }

        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }

        public EventDescriptorCollection GetEvents() { return EventDescriptorCollection.Empty; }

        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }

        #endregion
    }

    /// <summary>How the property grid sees a setting.</summary>
    internal class SettingPropertyDescriptor : PropertyDescriptor
    {
        public SettingPropertyDescriptor(SettingItem item)
            : base(item.Name, null)
        {
            Item = item;
        }

        public SettingItem Item { get; private set; }

        public override string DisplayName { get { return Item.DisplayName; } }

        // Tabs sort before any letter, so more tabs put a higher order's category first.
        public override string Category { get { return new string('\t', Item.CategoryOrder) + Item.Category; } }

        public override Type ComponentType { get { return typeof(Setting); } }

        public override bool IsReadOnly { get { return Item.ReadOnly; } }

        public override Type PropertyType { get { return Item.PropertyType; } }

        public override System.ComponentModel.TypeConverter Converter { get { return Item.Converter; } }

        public override object GetValue(object component) { return Item.Value; }

        public override void SetValue(object component, object value) { Item.Value = value; }

        public override bool CanResetValue(object component) { return false; }

        public override void ResetValue(object component) { }

        public override bool ShouldSerializeValue(object component) { return false; }

        /// <summary>The setting a converter is asked about, or null.</summary>
        internal static SettingItem Of(ITypeDescriptorContext context)
        {
            SettingPropertyDescriptor descriptor = context == null ? null : context.PropertyDescriptor as SettingPropertyDescriptor;
            return descriptor == null ? null : descriptor.Item;
        }
    }

    /// <summary>Enum converter that offers the setting's AllowedEnumValues.</summary>
    public class EnumerationConverter : EnumConverter
    {
        public EnumerationConverter(Type type)
            : base(type)
        {
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            SettingItem item = SettingPropertyDescriptor.Of(context);
            if (item != null && item.AllowedEnumValues != null) return new StandardValuesCollection(item.AllowedEnumValues);
            return base.GetStandardValues(context);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    /// <summary>Converter of float settings: refuses a value outside Bottom..Up, steps with the wheel.</summary>
    public class FloatTypeConverter : System.ComponentModel.TypeConverter, IStepConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (!(value is string)) return base.ConvertFrom(context, culture, value);
            float result = float.Parse((string)value, culture ?? CultureInfo.CurrentCulture);
            StepConverters.CheckRange(SettingPropertyDescriptor.Of(context), result);
            return result;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            SettingItem item = SettingPropertyDescriptor.Of(context);
            if (destinationType == typeof(string) && value is float && item != null && item.Format != null)
                return ((float)value).ToString(item.Format, culture ?? CultureInfo.CurrentCulture);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public void MouseWheel(int delta, int x, int y, bool rapid, SettingItem setting)
        {
            float value = (float)setting.Value + delta * Convert.ToSingle(rapid ? setting.CoarseStep : setting.FineStep);
            if (setting.InRange(value)) setting.Value = value;
        }
    }

    /// <summary>Converter of int settings: refuses a value outside Bottom..Up, steps with the wheel.</summary>
    public class IntTypeConverter : System.ComponentModel.TypeConverter, IStepConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (!(value is string)) return base.ConvertFrom(context, culture, value);
            int result = int.Parse((string)value, NumberStyles.Integer, culture ?? CultureInfo.CurrentCulture);
            StepConverters.CheckRange(SettingPropertyDescriptor.Of(context), result);
            return result;
        }

        public void MouseWheel(int delta, int x, int y, bool rapid, SettingItem setting)
        {
            int value = (int)setting.Value + delta * Convert.ToInt32(rapid ? setting.CoarseStep : setting.FineStep);
            if (setting.InRange(value)) setting.Value = value;
        }
    }

    internal static class StepConverters
    {
        internal static void CheckRange(SettingItem item, double value)
        {
            if (item != null && !item.InRange(value))
                throw new ArgumentOutOfRangeException(item.DisplayName, value,
                    string.Format(CultureInfo.CurrentCulture, "{0} is outside {1} .. {2}.", value, item.Bottom, item.Up));
        }
    }
}

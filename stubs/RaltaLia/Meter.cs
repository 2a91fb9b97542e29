// STAND-IN of the suite's Meter control and its meter type classes, written from what the
// instrument (GalroTix) calls: a digital readout with name, description, value and unit.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    public enum DeviceType { UnitDisplayOnly, DC, Numeric }

    public enum DisplayState { Digital }

    /// <summary>The units a meter mode can show; the first one added is the current unit.</summary>
    public abstract class MeterUnits
    {
        private readonly List<string> units = new List<string>();

        /// <summary>Adds a unit. rangeText, type and enabled are kept by the suite for its menus.</summary>
        protected void AddUnit(string rangeText, string unit, DeviceType type, bool enabled)
        {
            units.Add(unit ?? "");
        }

        public abstract double Convert(double val, int unitFrom, int unitTo);

        /// <summary>The symbol of the current (first) unit, empty when there is none.</summary>
        public string CurrentSingleUnit
        {
            get { return units.Count > 0 ? units[0] : ""; }
        }
    }

    /// <summary>The modes of a meter function, each with its units.</summary>
    public abstract class MeterMode
    {
        private readonly List<MeterUnits> modes = new List<MeterUnits>();

        protected abstract void InitMode();

        protected void AddMode(string name, MeterUnits units, bool enabled)
        {
            modes.Add(units);
        }

        public int CurrentModeIndex { get; set; }

        /// <summary>The units of the current mode, null when the index names no mode.</summary>
        public MeterUnits CurrentUnits
        {
            get { return CurrentModeIndex >= 0 && CurrentModeIndex < modes.Count ? modes[CurrentModeIndex] : null; }
        }
    }

    /// <summary>The functions of a meter, each with its modes, found by their index.</summary>
    public class LVMeterFunction
    {
        private readonly Dictionary<int, MeterMode> functions = new Dictionary<int, MeterMode>();

        protected void AddFunction(string name, int index, MeterMode mode)
        {
            functions[index] = mode;
        }

        public int CurrentFunctionIndex { get; set; }

        public MeterMode CurrentMode
        {
            get
            {
                MeterMode mode;
                return functions.TryGetValue(CurrentFunctionIndex, out mode) ? mode : null;
            }
        }
    }

    public class LVMeterType
    {
        public LVMeterType(string name, int index, LVMeterFunction function)
        {
            Name = name;
            Function = function;
        }

        public string Name { get; private set; }

        public LVMeterFunction Function { get; private set; }
    }

    public class MeterEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Digital readout: name and description small at the top, the value formatted with Precision
    /// large in the middle, followed by the unit of the meter type's current mode.
    /// </summary>
    public class Meter : UserControl
    {
        public enum Range { Auto }

        public delegate void MeterSettingChangedHandler(object sender, MeterEventArgs e);

        public event MeterSettingChangedHandler MeterSettingChanged;

        private volatile float value;
        private string description = "";
        private string meterName = "";
        private string precision = "#0.0";
        private LVMeterType meterType;

        public Meter()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.FromArgb(24, 28, 32);
            ForeColor = Color.FromArgb(120, 230, 140);
        }

        public bool Active { get; set; }
        public Range AnalogRange { get; set; }
        public float AnalogValue { get; set; }
        public bool Clipping { get; set; }
        public float DigitalValMax { get; set; }
        public float DigitalValMin { get; set; }
        public DisplayState DisplayState { get; set; }
        public DeviceType DisplayType { get; set; }
        public bool IsEditable { get; set; }
        public bool IsMeteringEms { get; set; }
        public string MeterFunction { get; set; }

        /// <summary>Stored at once, redrawn on the control's thread: may be set from any thread.</summary>
        public float Value
        {
            get { return value; }
            set { this.value = value; Redraw(); }
        }

        /// <summary>Stored at once, redrawn on the control's thread: may be set from any thread.</summary>
        public string Description
        {
            get { return description; }
            set { description = value ?? ""; Redraw(); }
        }

        public string MeterName
        {
            get { return meterName; }
            set { meterName = value ?? ""; Redraw(); }
        }

        /// <summary>A .NET numeric format string for Value, such as "#0.0".</summary>
        public string Precision
        {
            get { return precision; }
            set { precision = value; Redraw(); }
        }

        public LVMeterType MeterType
        {
            get { return meterType; }
            set { meterType = value; Redraw(); }
        }

        /// <summary>The current mode of the meter type's function, null without a meter type.</summary>
        public MeterMode Modes
        {
            get { return meterType?.Function?.CurrentMode; }
        }

        /// <summary>Applies the current mode, redraws and raises MeterSettingChanged.</summary>
        public void UpdateMode()
        {
            MeterMode mode = Modes;
            if (mode != null && mode.CurrentUnits == null)
                mode.CurrentModeIndex = 0;
            Redraw();
            MeterSettingChanged?.Invoke(this, new MeterEventArgs());
        }

        public void SetPropertyFromResKey(Type resType, string key, string property, params object[] args)
        {
            LVThreadSafe.SetPropertyFromResKey(this, resType, key, property, args);
        }

        private void Redraw()
        {
            LVThreadSafe.Run(this, Invalidate);
        }

        private string FormatValue()
        {
            float v = value;
            try
            {
                return string.IsNullOrEmpty(precision) ? v.ToString() : v.ToString(precision);
            }
            catch (FormatException)
            {
                return v.ToString();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            Rectangle area = ClientRectangle;
            area.Inflate(-3, -2);
            if (area.Width <= 0 || area.Height <= 0) return;

            string unit = Modes?.CurrentUnits?.CurrentSingleUnit ?? "";
            string text = FormatValue();
            Color dim = Color.FromArgb(190, ForeColor);

            using (Font small = new Font(Font.FontFamily, 7.5f))
            using (Brush dimBrush = new SolidBrush(dim))
            using (Brush brush = new SolidBrush(ForeColor))
            using (StringFormat top = new StringFormat { Trimming = StringTrimming.EllipsisCharacter })
            {
                float y = area.Top;
                foreach (string line in new[] { meterName, description })
                {
                    if (string.IsNullOrEmpty(line)) continue;
                    g.DrawString(line, small, dimBrush, new RectangleF(area.Left, y, area.Width, small.Height), top);
                    y += small.Height;
                }

                // The largest value font up to 26 points that leaves the value and its unit inside the width.
                float size = 26f;
                Font big = null, unitFont = null;
                SizeF textSize, unitSize;
                while (true)
                {
                    big?.Dispose();
                    unitFont?.Dispose();
                    big = new Font(Font.FontFamily, size, FontStyle.Bold);
                    unitFont = new Font(Font.FontFamily, size * 0.55f);
                    textSize = g.MeasureString(text, big);
                    unitSize = unit.Length > 0 ? g.MeasureString(unit, unitFont) : SizeF.Empty;
                    if (textSize.Width + unitSize.Width <= area.Width || size <= 6f) break;
                    size -= 1f;
                }
                float total = textSize.Width + unitSize.Width;
                float x = area.Left + (area.Width - total) / 2f;
                float free = area.Bottom - y;
                float baseY = y + Math.Max(0f, (free - textSize.Height) / 2f);
                g.DrawString(text, big, brush, x, baseY);
                if (unit.Length > 0)
                    g.DrawString(unit, unitFont, dimBrush, x + textSize.Width - size * 0.1f, baseY + size * 0.2f);
                big.Dispose();
                unitFont.Dispose();
            }
        }
    }
}

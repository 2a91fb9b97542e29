// STAND-IN: the suite's Windows Forms helpers and small controls, written from what GalroTix calls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    /// <summary>Control calls that may come from the acquisition or timer threads.</summary>
    public static class LVThreadSafe
    {
        /// <summary>Runs the action on the control's thread, without waiting when called from another one.</summary>
        public static void Run(Control control, Action action)
        {
            if (control.InvokeRequired)
            {
                if (!control.IsDisposed) control.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>The text of key in the resource class resType, in the current UI language.</summary>
        public static string GetResString(Type resType, string key)
        {
            PropertyInfo rm = resType.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (rm == null) return null;
            PropertyInfo culture = resType.GetProperty("Culture", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return ((ResourceManager)rm.GetValue(null, null)).GetString(key,
                culture == null ? null : (System.Globalization.CultureInfo)culture.GetValue(null, null));
        }

        /// <summary>
        /// Sets the named property of the control to the text of key in the resource class
        /// resType, formatted with args when there are any.
        /// </summary>
        public static void SetPropertyFromResKey(Control control, Type resType, string key, string property, params object[] args)
        {
            string text = GetResString(resType, key);
            if (text == null) return;
            if (args != null && args.Length > 0) text = string.Format(text, args);
            PropertyInfo target = control.GetType().GetProperty(property);
            Run(control, () => target.SetValue(control, text, null));
        }

        public static void SetText(Control control, string text)
        {
            Run(control, () => control.Text = text);
        }

        public static void Refresh(Control control)
        {
            Run(control, control.Refresh);
        }
    }

    /// <summary>Label whose text may be set from any thread.</summary>
    public class LVLabel : Label
    {
        public override string Text
        {
            get { return base.Text; }
            set { LVThreadSafe.Run(this, () => base.Text = value); }
        }

        public void SetText(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Draws the text itself, clipped to the label: Mono's Label draws nothing when the font is
        /// taller than the label, as the SCADA readouts' fonts are.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int align = (int)TextAlign;
            using (StringFormat format = new StringFormat())
            using (SolidBrush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
            {
                format.Alignment = (align & 0x444) != 0 ? StringAlignment.Far : (align & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Near;
                format.LineAlignment = align >= 0x400 ? StringAlignment.Far : align >= 0x10 ? StringAlignment.Center : StringAlignment.Near;
                e.Graphics.DrawString(Text, Font, brush, ClientRectangle, format);
            }
        }

        public void SetPropertyFromResKey(Type resType, string key, string property, params object[] args)
        {
            LVThreadSafe.SetPropertyFromResKey(this, resType, key, property, args);
        }
    }

    /// <summary>Group box whose title may be set from any thread.</summary>
    public class LVGroupBox : GroupBox
    {
        public void SetText(string text)
        {
            LVThreadSafe.SetText(this, text);
        }

        public void SetPropertyFromResKey(Type resType, string key, string property, params object[] args)
        {
            LVThreadSafe.SetPropertyFromResKey(this, resType, key, property, args);
        }
    }

    public class LVCheckBox : CheckBox
    {
    }

    /// <summary>Picture box that draws its image with high quality interpolation.</summary>
    public class LVSmoothImage : PictureBox
    {
        protected override void OnPaint(PaintEventArgs pe)
        {
            pe.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            base.OnPaint(pe);
        }
    }

    /// <summary>
    /// Window calls of the suite. There is no user32 here: each call does nothing and returns.
    /// </summary>
    public static class Win32
    {
        public const int GWW_HWNDPARENT = -8;

        public static IntPtr SetWindowLong(IntPtr hWnd, int index, IntPtr value) { return IntPtr.Zero; }

        public static int SetActiveWindow(int hWnd) { return 0; }

        public static int SetFocus(int hWnd) { return 0; }

        public static bool SetWindowPos(uint hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, int flags) { return true; }
    }
}

// STAND-IN of the suite's LVKnobBtn control, written from what the instrument (GalroTix) calls:
// a dial turned with the mouse (drag, wheel, -/+ arrows) between MinValue and MaxValue.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    public enum DragType { Circular }

    public class KnobButtonEventArgs : EventArgs
    {
        public KnobButtonEventArgs(float value) { Value = value; }

        /// <summary>The knob's new value.</summary>
        public float Value { get; private set; }
    }

    public delegate void KnobButtonChanged(KnobButtonEventArgs e);

    /// <summary>
    /// Dial whose scale runs clockwise from MinAngle to MaxAngle (degrees from straight down).
    /// ValueChanged is raised only when the user moves the value, never for Value or SetValueNoEvent.
    /// </summary>
    public class LVKnobBtn : Control
    {
        private float value, minValue, maxValue = 100f, fineStep = 1f;
        private int minAngle = 30, maxAngle = 330, radius = 50, tickDegrees = 30;
        private bool invert, showArrows, tickVisible = true, dragging;
        private string minText = "", maxText = "";
        private Font textFont;

        public event KnobButtonChanged ValueChanged;

        public LVKnobBtn()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor, true);
        }

        public DragType DragType { get; set; }
        public float FineStep { get { return fineStep; } set { fineStep = value; Redraw(); } }
        public bool Invert { get { return invert; } set { invert = value; Redraw(); } }
        public int MaxAngle { get { return maxAngle; } set { maxAngle = value; Redraw(); } }
        public int MinAngle { get { return minAngle; } set { minAngle = value; Redraw(); } }
        public string MaxText { get { return maxText; } set { maxText = value ?? ""; Redraw(); } }
        public string MinText { get { return minText; } set { minText = value ?? ""; Redraw(); } }
        public float MaxValue { get { return maxValue; } set { maxValue = value; Redraw(); } }
        public float MinValue { get { return minValue; } set { minValue = value; Redraw(); } }
        public int Radius { get { return radius; } set { radius = value; Redraw(); } }
        public bool ShowArrows { get { return showArrows; } set { showArrows = value; Redraw(); } }
        public Font TextFont { get { return textFont ?? Font; } set { textFont = value; Redraw(); } }
        public int ThickMarkDegre { get { return tickDegrees; } set { tickDegrees = value; Redraw(); } }
        public bool ThickMarkVisible { get { return tickVisible; } set { tickVisible = value; Redraw(); } }

        /// <summary>Clamped to MinValue..MaxValue; redraws without raising ValueChanged.</summary>
        public float Value { get { return value; } set { SetValueNoEvent(value); } }

        public void SetValueNoEvent(float value)
        {
            this.value = Clamp(value);
            Redraw();
        }

        private void Redraw() { LVThreadSafe.Run(this, Invalidate); }

        private float Clamp(float v)
        {
            float lo = Math.Min(minValue, maxValue), hi = Math.Max(minValue, maxValue);
            return v < lo ? lo : v > hi ? hi : v;
        }

        /// <summary>A user move: clamps, stores, redraws and raises ValueChanged when the value changed.</summary>
        private void UserSet(double v)
        {
            float next = Clamp((float)Math.Round(v, 6));
            if (next == value) return;
            value = next;
            Invalidate();
            ValueChanged?.Invoke(new KnobButtonEventArgs(value));
        }

        // ---- geometry: centre, scale radius, the row under the dial and its arrow boxes ----
        private int LineHeight { get { return TextFont.Height; } }
        private float ScaleRadius { get { return Math.Max(8f, Math.Min(radius, Math.Min(Width / 2f - 3f, (Height - 2f * LineHeight - 6f) / 2f))); } }
        private PointF Centre { get { return new PointF(Width / 2f, ScaleRadius + 3f); } }
        private float RowTop { get { return Centre.Y + ScaleRadius * (float)Math.Max(Cos(minAngle), Cos(maxAngle)) + LineHeight + 2f; } }
        private Rectangle LeftArrow { get { return new Rectangle(1, (int)RowTop, LineHeight, LineHeight); } }
        private Rectangle RightArrow { get { return new Rectangle(Width - 1 - LineHeight, (int)RowTop, LineHeight, LineHeight); } }

        private static double Cos(double deg) { return Math.Cos(deg * Math.PI / 180.0); }
        private static double Sin(double deg) { return Math.Sin(deg * Math.PI / 180.0); }

        /// <summary>The point at angle deg (clockwise from straight down) and distance r from the centre.</summary>
        private PointF At(double deg, float r)
        {
            PointF c = Centre;
            return new PointF(c.X - (float)Sin(deg) * r, c.Y + (float)Cos(deg) * r);
        }

        private double ValueToAngle(float v)
        {
            double span = maxValue - minValue;
            double f = span == 0 ? 0 : Math.Max(0, Math.Min(1, (v - minValue) / span));
            if (invert) f = 1 - f;
            return minAngle + f * (maxAngle - minAngle);
        }

        // ---- mouse ----
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            Focus();
            if (showArrows && LeftArrow.Contains(e.Location)) { UserSet(value - fineStep); return; }
            if (showArrows && RightArrow.Contains(e.Location)) { UserSet(value + fineStep); return; }
            dragging = true;
            DragTo(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging && (e.Button & MouseButtons.Left) != 0) DragTo(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            UserSet(value + (e.Delta / 120) * (double)fineStep);
        }

        /// <summary>Maps the pointer's angle around the centre onto the scale, snapped to FineStep.</summary>
        private void DragTo(Point p)
        {
            PointF c = Centre;
            double deg = Math.Atan2(-(p.X - c.X), p.Y - c.Y) * 180.0 / Math.PI;
            if (deg < 0) deg += 360;
            if (deg < minAngle || deg > maxAngle)
            {
                // In the gap at the bottom: go to the nearer end of the scale.
                double toMin = (minAngle - deg + 360) % 360, toMax = (deg - maxAngle + 360) % 360;
                deg = toMin <= toMax ? minAngle : maxAngle;
            }
            double f = maxAngle == minAngle ? 0 : (deg - minAngle) / (maxAngle - minAngle);
            if (invert) f = 1 - f;
            double v = minValue + f * (maxValue - minValue);
            if (fineStep > 0) v = minValue + Math.Round((v - minValue) / fineStep) * fineStep;
            UserSet(v);
        }

        // ---- drawing ----
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            PointF c = Centre;
            float r = ScaleRadius, dial = r * 0.62f;
            Font font = TextFont;
            // Text outside the dial is drawn in ForeColor only when it shows on the background.
            Color ink = !Enabled ? SystemColors.GrayText
                : BackColor.A > 0 && BackColor.GetBrightness() < 0.45f ? ForeColor : SystemColors.ControlText;

            using (Pen tick = new Pen(ink, 1.5f))
            using (Brush inkBrush = new SolidBrush(ink))
            using (StringFormat centred = new StringFormat { Alignment = StringAlignment.Center })
            {
                if (tickVisible)
                {
                    var marks = new System.Collections.Generic.List<double>();
                    if (tickDegrees > 0)
                        for (double a = minAngle; a < maxAngle - 0.5; a += tickDegrees) marks.Add(a);
                    marks.Add(maxAngle);
                    foreach (double a in marks)
                        g.DrawLine(tick, At(a, r * 0.74f), At(a, r));
                }

                // Min and max texts under the ends of the scale (swapped when inverted).
                string startText = invert ? maxText : minText, endText = invert ? minText : maxText;
                PointF s = At(minAngle, r), t = At(maxAngle, r);
                g.DrawString(startText, font, inkBrush, new PointF(Math.Max(s.X, g.MeasureString(startText, font).Width / 2f), s.Y + 1f), centred);
                g.DrawString(endText, font, inkBrush, new PointF(Math.Min(t.X, Width - g.MeasureString(endText, font).Width / 2f), t.Y + 1f), centred);

                // Dial body and pointer.
                RectangleF body = new RectangleF(c.X - dial, c.Y - dial, 2 * dial, 2 * dial);
                using (var fill = new LinearGradientBrush(body, Color.FromArgb(110, 115, 125), Color.FromArgb(35, 38, 44), 60f))
                    g.FillEllipse(fill, body);
                using (Pen rim = new Pen(Color.FromArgb(20, 20, 24), 1.5f))
                    g.DrawEllipse(rim, body);
                Color pointerColor = Enabled ? (ForeColor.GetBrightness() < 0.3f ? Color.White : ForeColor) : Color.Gray;
                double angle = ValueToAngle(value);
                using (Pen pointer = new Pen(pointerColor, 3f) { StartCap = LineCap.Round, EndCap = LineCap.Round })
                    g.DrawLine(pointer, At(angle, dial * 0.25f), At(angle, dial * 0.85f));
                using (Brush cap = new SolidBrush(pointerColor))
                {
                    PointF tip = At(angle, r * 0.68f);
                    g.FillEllipse(cap, tip.X - 2.5f, tip.Y - 2.5f, 5f, 5f);
                }

                // The value under the dial, between the step arrows.
                float row = RowTop;
                g.DrawString(value.ToString("0.###"), font, inkBrush, new RectangleF(0, row, Width, LineHeight + 2), centred);
                if (showArrows)
                {
                    DrawArrow(g, inkBrush, LeftArrow, -1);
                    DrawArrow(g, inkBrush, RightArrow, +1);
                }
            }
        }

        private static void DrawArrow(Graphics g, Brush brush, Rectangle box, int direction)
        {
            float cy = box.Top + box.Height / 2f, w = box.Width * 0.3f, h = box.Height * 0.32f;
            float cx = box.Left + box.Width / 2f;
            g.FillPolygon(brush, new[] {
                new PointF(cx + direction * w, cy), new PointF(cx - direction * w, cy - h), new PointF(cx - direction * w, cy + h) });
        }
    }
}

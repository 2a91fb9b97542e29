// STAND-IN: the part of the suite's docking library that GalroTix uses. A DockPanel is a plain
// panel and a DockContent a borderless form docked inside it; no tabs, floating or themes.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using RaltaLia.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public enum DockState { Document, DockRight, DockRightAutoHide, DockBottom }

    [Flags]
    public enum DockAreas { Float = 1, DockLeft = 2, DockRight = 4, DockTop = 8, DockBottom = 16, Document = 32 }

    public enum DocumentStyle { DockingWindow }

    /// <summary>Panel that holds docked contents.</summary>
    public class DockPanel : Panel
    {
        /// <summary>
        /// This stub always reads the value as a width in pixels, here and in ApplyDockState, and
        /// starts it at 250; DockPanel Suite reads a value of 1 or less as a fraction of the
        /// panel's width and starts it at 0.25.
        /// </summary>
        private double dockRightPortion = 250;

        public DockContent ActiveAutoHideContent { get; set; }

        public Color DockBackColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        public bool DockTabStatusDocument { get; set; }

        public bool DockTabStatusToolWindow { get; set; }

        public DocumentStyle DocumentStyle { get; set; }

        public DockPanelSkin Skin { get; set; }

        /// <summary>Width in pixels of the contents docked on the right.</summary>
        public double DockRightPortion
        {
            get { return dockRightPortion; }
            set
            {
                dockRightPortion = value;
                foreach (Control control in Controls)
                {
                    DockContent content = control as DockContent;
                    if (content != null && content.DockState == DockState.DockRight) content.Width = (int)value;
                }
            }
        }
    }

    /// <summary>A form shown docked inside a DockPanel.</summary>
    public class DockContent : LVForm
    {
        private DockState dockState = DockState.Document;
        private bool isHidden = true;

        public DockAreas DockAreas { get; set; }

        public DockState ShowHint { get; set; }

        public bool AllowEndUserDocking { get; set; }

        public bool CloseButton { get; set; }

        public string TabText { get; set; }

        public DockPanel DockPanel { get; private set; }

        public bool IsHidden
        {
            get { return isHidden; }
        }

        /// <summary>Where the content is docked; an auto-hide state collapses it.</summary>
        public DockState DockState
        {
            get { return dockState; }
            set
            {
                dockState = value;
                ApplyDockState();
            }
        }

        /// <summary>
        /// This stub adds the content to the panel as a borderless child form, with no pane, tab or
        /// caption; DockPanel Suite places it in a dock pane with its own tab or caption.
        /// </summary>
        public void Show(DockPanel panel, DockState state)
        {
            if (DockPanel != panel)
            {
                DockPanel = panel;
                TopLevel = false;
                FormBorderStyle = FormBorderStyle.None;
                panel.Controls.Add(this);
            }
            isHidden = false;
            DockState = state;
        }

        public new void Show()
        {
            if (DockPanel == null)
            {
                base.Show();
                return;
            }
            isHidden = false;
            ApplyDockState();
        }

        public new void Hide()
        {
            isHidden = true;
            base.Hide();
        }

        /// <summary>
        /// This stub only gives the form the focus; DockPanel Suite also makes the content its
        /// panel's active content.
        /// </summary>
        public new void Activate()
        {
            Focus();
        }

        /// <summary>Translates the content once its Load handlers have run.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            OnTranslate(this, e);
        }

        private void ApplyDockState()
        {
            if (DockPanel == null) return;
            switch (dockState)
            {
                case DockState.Document:
                    Dock = DockStyle.Fill;
                    BringToFront();
                    break;
                case DockState.DockRight:
                    Dock = DockStyle.Right;
                    Width = (int)DockPanel.DockRightPortion;
                    SendToBack();
                    break;
                case DockState.DockBottom:
                    Dock = DockStyle.Bottom;
                    SendToBack();
                    break;
            }
            // An auto-hide state only hides the content in this stub; DockPanel Suite keeps a tab
            // for it on the panel's edge that slides it out.
            Visible = !isHidden && dockState != DockState.DockRightAutoHide;
        }
    }

    // The skin classes only hold their values.

    public class DockPanelGradient
    {
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
    }

    public class TabGradient : DockPanelGradient
    {
        public Color TextColor { get; set; }
        public LinearGradientMode LinearGradientMode { get; set; }
    }

    public class AutoHideStripSkin
    {
        public DockPanelGradient DockStripGradient { get; set; }
        public TabGradient TabGradient { get; set; }
    }

    public class DockPaneStripGradient
    {
        public TabGradient ActiveTabGradient { get; set; }
        public DockPanelGradient DockStripGradient { get; set; }
        public TabGradient InactiveTabGradient { get; set; }
    }

    public class DockPaneStripToolWindowGradient : DockPaneStripGradient
    {
        public TabGradient ActiveCaptionGradient { get; set; }
        public TabGradient InactiveCaptionGradient { get; set; }
    }

    public class DockPaneStripSkin
    {
        public DockPaneStripGradient DocumentGradient { get; set; }
        public DockPaneStripToolWindowGradient ToolWindowGradient { get; set; }
    }

    public class DockPanelSkin
    {
        public AutoHideStripSkin AutoHideStripSkin { get; set; }
        public DockPaneStripSkin DockPaneStripSkin { get; set; }
    }
}

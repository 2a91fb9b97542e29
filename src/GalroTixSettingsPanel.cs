/*
 * Shows a Setting object in a property grid inside a dockable window and keeps it translated and
 * repainted. InitGrid attaches the Setting: it subscribes to the Setting's RefreshNotification,
 * translates it and selects it in the grid. After that, refresh notifications and mouse-wheel
 * steps both repaint through RefreshGrid. A wheel turn over the window or the grid goes to the
 * selected property's converter when that converter implements IStepConverter. Closing the window
 * only hides it, so the same instance can be shown again.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using RaltaLia.Localization;
using RaltaLia.Localization.Data;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

#endregion

namespace RaltaLia.Instruments.GalroTix {
    public class GalroTixSettingsPanel : DockContent {
        #region Constructor

        /// <summary>
        /// Stores the resource name and key for Translate to reuse; the title is looked up only
        /// when both are non-empty, here from the given assembly but later from this type's
        /// assembly.
        /// </summary>
        public GalroTixSettingsPanel(Assembly assmbly, string ressources, string key)
            : this() {
            strRes = ressources;
            strKey = key;
            if (strRes != "" && strKey != "")
                Text = Setting.GetText(assmbly, strRes, strKey);
        }

        #endregion

        #region Fields

        protected string strRes = "";
        protected string strKey = "";

        #endregion

        private PropertyBag selectedBag = new PropertyBag();
        private string serialNumber = "";
        private System.ComponentModel.IContainer components;
        private LVPropertyGrid propertyGrid;

        #region Initialization

        /// <summary>
        /// Wheel events are hooked on both the window and the grid, so either one can drive
        /// stepping.
        /// </summary>
        public GalroTixSettingsPanel() {
            InitializeComponent();

            MouseWheel += OnMouseWheel;
            propertyGrid.MouseWheel += OnMouseWheel;
        }

        #endregion

        #region Methods

        public void InitGrid(Setting setting) {
            setting.RefreshNotification += OnRefreshNotification;
            // Translation runs before selection, so the grid first shows the translated labels.
            setting.Translate();
            propertyGrid.SelectedObject = setting;

            RefreshGrid();
        }

        public void SetSerialNumber(string value) {
            serialNumber = value;
        }

        public override void OnTranslate(object paramSender, EventArgs paramEvent) {
            base.OnTranslate(paramSender, paramEvent);

            TabText = Resources.Translation.Strings.LKEY_126;

            Translate();
        }

        public void Translate() {
            if (strRes != "" && strKey != "")
                Text = Setting.GetText(GetType().Assembly, strRes, strKey);

            // Only a Setting selection is translated again; any other selected object is left
            // unchanged.
            if (propertyGrid.SelectedObject is Setting)
                ((Setting) propertyGrid.SelectedObject).Translate();
        }

        public void RefreshGrid() {
            LVThreadSafe.Refresh(propertyGrid);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Yields null when the application has no main form; otherwise it returns that form's
        /// SettingsHvdc.
        /// </summary>
        public GalroTixSettings Settings {
            get {
                var app = GalroTix.GetApp();
                var form = ((GalroTixModuleForm) app.MainForm);
                return form != null
                    ? form.SettingsHvdc
                    : null;
            }
        }

        #endregion Properties

        #region Utilities

        #region Events

        private void OnClosing(object sender, FormClosingEventArgs e) {
            Hide();
            // Cancelling the close keeps the window and its grid alive, so it can be shown again
            // later.
            e.Cancel = true;
        }

        private void OnMouseWheel(object sender, MouseEventArgs e) {
            int delta = 0;
            int x = 0;
            int y = 0;
            bool rapid = false;
            if (!IsDisposed) {
                if (propertyGrid.SelectedObject == null) return;
                if (propertyGrid.SelectedGridItem.PropertyDescriptor != null) {
                    if (typeof (Setting).IsInstanceOfType(propertyGrid.SelectedObject)) {
                        var modifier = ((Setting) propertyGrid.SelectedObject)[
                            propertyGrid.SelectedGridItem.PropertyDescriptor.Name];
                        if (modifier.TypeConverter.GetInterface("IStepConverter") != null) {
                            // Converts the wheel movement to whole notches of 120: a Delta of 120
                            // gives 1, a Delta of -240 gives -2, and any movement under 120 gives
                            // 0.
                            delta = ((int) (e.Delta/120));
                            x = e.X;
                            y = e.Y;
                            // Read-only properties are never stepped, and the grid repaints only
                            // after a step.
                            if (!modifier.ReadOnly) {
                                // A rapid step is requested only when Control alone is held;
                                // Control combined with Shift does not count.
                                rapid = ModifierKeys == Keys.Control;
                                ((IStepConverter) modifier.Converter).MouseWheel(delta, x, y, rapid, modifier);
                                RefreshGrid();
                            }
                        }
                    }
                }
            }
        }

        private void OnRefreshNotification(object sender, EventArgs e) {
            RefreshGrid();
        }

        private void OnShown(object sender, System.EventArgs e) {
            // The splitter position is applied in the Shown handler, once the window is displayed.
            this.propertyGrid.SetSpitterTo(225);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Anchors the grid to all four edges so it resizes with the window, hides its toolbar and
        /// help pane, and wires up the closing and shown handlers.
        /// </summary>
        private void InitializeComponent() {
            this.propertyGrid = new LVPropertyGrid();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.propertyGrid.Location = new Point(1, 1);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = PropertySort.Categorized;
            this.propertyGrid.Size = new Size(317, 297);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.ToolbarVisible = false;
            this.propertyGrid.HelpVisible = false;
            // 
            // LVThyristorCtrlSettingsPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(319, 299);
            this.Controls.Add(this.propertyGrid);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LVThyristorCtrlSettingsPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.FormClosing += OnClosing;
            this.Shown += this.OnShown;
            this.ResumeLayout(false);
        }

        #endregion

        #endregion
    }
}

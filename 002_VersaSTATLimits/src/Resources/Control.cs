namespace VersaSTATControl {
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for Control.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Control : UserControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        public Control() {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent() {
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "Immediate";
            this.Size = new System.Drawing.Size(176, 96);
        }
        #endregion
    }
}

/*
 * Defines a PDF viewer control that derives from the library's PdfViewerControl and adds only
 * designer container plumbing; its initializer is empty, so it behaves like the base viewer.
 */
using System.ComponentModel;
using Syncfusion.Windows.Forms.PdfViewer;

namespace Infra.Formy.InfraPDFViewer
{
    public class InfraPDFViewerControl : PdfViewerControl
    {
        private IContainer components = null;

        public InfraPDFViewerControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
        }

        #endregion
    }
}

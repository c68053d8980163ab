// Stand-in of Syncfusion's PdfViewerControl, which no registry serves: a plain WinForms control
// that renders nothing.
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.PdfViewer
{
    public class PdfViewerControl : UserControl
    {
    }
}

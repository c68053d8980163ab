using System.Windows.Forms;
using Infra.Formy.InfraPDFViewer;
using Xunit;

namespace Infra.Tests
{
    /// <summary>
    /// Checks that the viewer control, added to a form that is shown, gets a window handle and is
    /// visible, and that disposing the form at the end of the using block also disposes the
    /// control.
    /// </summary>
    public class InfraPDFViewerControlTests
    {
        [Fact]
        public void KontrolkaNaFormieJestPokazywanaIZwalnianaZForma()
        {
            InfraPDFViewerControl podglad = new InfraPDFViewerControl { Dock = DockStyle.Fill };
            using (Form forma = new Form())
            {
                forma.Controls.Add(podglad);
                forma.Show();
                Application.DoEvents();
                Assert.True(podglad.IsHandleCreated);
                Assert.True(podglad.Visible);
            }
            Assert.True(podglad.IsDisposed);
        }
    }
}

using System.Windows.Forms;

namespace OCR3_4
{
    // The main window.
    public class Form1 : Form
    {
    }
}

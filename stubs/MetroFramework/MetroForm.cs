// Stand-in for the MetroFramework library's MetroForm (not served here): a plain Form,
// since nothing of MetroForm beyond Form is called.
namespace MetroFramework.Forms
{
    public class MetroForm : System.Windows.Forms.Form
    {
    }
}

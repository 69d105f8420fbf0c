/*
 * Shows a modal message box titled 警告 with a warning icon and an OK button.
 */
using System.Windows.Forms;

namespace Lorririx.API.Common
{
    public static class MessageCenter
    {
        public static void Waring(string msg)
        {
            MessageBox.Show(msg, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}

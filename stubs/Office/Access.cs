// Stand-in for Microsoft Office interop (Microsoft.Office.Interop.Access). It is not Access: only what AccessAssist
// calls exists. AccessAssist reads its data through OleDb itself; the application object here holds no database.
namespace Microsoft.Office.Interop.Access
{
    public enum AcQuitOption { acQuitSaveAll = 1 }

    public class _Application
    {
        internal _Application() { }

        /// <summary>Nothing to quit: no Access process is ever started.</summary>
        public void Quit(AcQuitOption Option) { }
    }

    public class ApplicationClass : _Application
    {
        /// <summary>
        /// Unlike the interop class, constructing this starts no Access process.
        /// </summary>
        public ApplicationClass() { }
    }
}

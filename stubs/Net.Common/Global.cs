// Stands in for Net.Common.Global of the maker's Net.Common library, which can't be had.
namespace Net.Common
{
    public static class Global
    {
        /// <summary>false: errors are logged only, no dialog is shown (NLISConnectLib sets it)</summary>
        public static bool ShowDialog = true;
    }
}

namespace AED_WN_CSharp
{
    public static class wnrtl
    {
        /// <summary>
        /// Writes a library message to the debug output; there is no console in the app.
        /// </summary>
        public static void display_message(string msg)
        {
            System.Diagnostics.Debug.WriteLine(msg);
        }
    }
}

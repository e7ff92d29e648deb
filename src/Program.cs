/*
 * Starts the Windows Forms UI and appends any exception that escapes it to a dump file, then lets
 * the exception propagate.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SK_Token
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                Application.Run(new Main());
            }
            catch (Exception ex)
            {
                WriteException(ex, string.Empty);
                // Rethrowing keeps the normal crash behaviour after the entry is logged.
                throw;
            }
        }

        public static void WriteException(Exception ex, string PUK)
        {
            // Opens in append mode with a relative path, so entries collect in the current working
            // directory.
            using (StreamWriter sw = new StreamWriter("PELBEZA-Token-Dump.txt", true))
            {
                sw.WriteLine(Environment.NewLine + "-----------------------------------------------------------------------------" + Environment.NewLine);
                sw.WriteLine("Date :" + DateTime.Now.ToString());
                sw.WriteLine("Message :" + ex.Message + "<br/>" + Environment.NewLine + "StackTrace :" + ex.StackTrace + Environment.NewLine);
                sw.WriteLine(Environment.NewLine + "-----------------------------------------------------------------------------" + Environment.NewLine);
                // The PUK value itself is never written, only a masked line when a non-empty one
                // is passed; Main passes an empty string, so no PUK line is written from there.
                if (!string.IsNullOrEmpty(PUK))
                {
                    sw.WriteLine("PUK: ********");
                    sw.WriteLine(Environment.NewLine + "-----------------------------------------------------------------------------" + Environment.NewLine);
                }
            }
        }
    }
}

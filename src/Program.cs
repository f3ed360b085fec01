/*
 * Starts the program by running a TransferDisplay window on a single-threaded apartment thread
 * until the window closes.
 */
using System;
using System.Windows.Forms;

namespace dallenia
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new TransferDisplay());
        }
    }
}

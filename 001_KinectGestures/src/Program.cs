using System;
using System.Windows.Forms;

namespace KinectGestures
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Sets up Windows Forms, then runs the message loop until the Gestures window closes.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Gestures());
        }
    }
}

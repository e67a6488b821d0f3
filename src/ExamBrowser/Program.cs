/*
 * Starts the application with one form, titled with the configured service setting and showing the
 * lock image as its background.
 */
using System;
using System.Windows.Forms;
using ExamBrowser.Properties;

namespace ExamBrowser {
    
    internal static class Program {
        
        [STAThread]
        private static void Main() {
            Application.EnableVisualStyles();
            Application.Run(new Form {
                Text = Settings.Default.ExamBrowser_Evbetec_WorkstationService_WorkstationService,
                BackgroundImage = Resources.Lock_Lock_icon
            });
        }
    }
}

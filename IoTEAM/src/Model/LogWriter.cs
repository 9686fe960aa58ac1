using Microsoft.VisualStudio.Shell.Interop;
using System;
using IoTEAM.Resources;

namespace IoTEAM.Model {
    /// <summary>
    /// Class for logging info
    /// </summary>
    public class LogWriter
    {
        private IVsOutputWindowPane pane = null;

        /// <summary>
        /// Creates and initializes new instance of <see cref="IoTEAM.Model.LogWriter"/> class.
        /// </summary>
        /// <param name="outputWindowPane">Pane in the Visual Studio output window to write logs.</param>
        public LogWriter(IVsOutputWindowPane outputWindowPane)
        {
            // The pane must be non-null, because it is used unchecked here and by every write.
            pane = outputWindowPane;
            // This marks in the pane where this instance's output begins, stamped with local time
            // in the current culture's format.
            pane.OutputString(StringResources.IoTEAMLog + " " + DateTime.Now + "\n");
        }

        /// <summary>
        /// Writes information message to output window.
        /// </summary>
        /// <param name="message">Message to write in output window.</param>
        public void Info(string message)
        {
            // OutputString writes text as given, so each entry supplies its own trailing newline.
            pane.OutputString(StringResources.Info + message + "\n");
        }

        /// <summary>
        /// Writes warning message to output window.
        /// </summary>
        /// <param name="message">Message to write in output window.</param>
        public void Warning(string message)
        {
            pane.OutputString(StringResources.Warning + message + "\n");
        }

        /// <summary>
        /// Writes error message to output window.
        /// </summary>
        /// <param name="message">Message to write in output window.</param>
        public void Error(string message)
        {
            pane.OutputString(StringResources.Error + message + "\n");
        }
    }
}

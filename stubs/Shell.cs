// Stand-in for Visual Studio: the host's services and an output window that writes its panes to
// a text writer.
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections.Generic;
using System.IO;

namespace VisualStudioStandIn
{
    /// <summary>
    /// Answers SVsOutputWindow with the output window it is given, and nothing else.
    /// </summary>
    public class HostServiceProvider : SVsServiceProvider
    {
        private readonly IVsOutputWindow outputWindow;

        public HostServiceProvider(IVsOutputWindow outputWindow)
        {
            this.outputWindow = outputWindow;
        }

        public object GetService(Type serviceType)
        {
            // Every service but SVsOutputWindow gives null in this stub, while Visual Studio
            // answers many other services.
            return serviceType == typeof(SVsOutputWindow) ? outputWindow : null;
        }
    }

    /// <summary>
    /// Keeps its panes by their guids; each pane writes what it receives to one text writer.
    /// </summary>
    public class OutputWindow : IVsOutputWindow
    {
        private const int S_OK = 0;
        private const int E_FAIL = unchecked((int)0x80004005);

        private readonly Dictionary<Guid, OutputWindowPane> panes = new Dictionary<Guid, OutputWindowPane>();
        private readonly TextWriter writer;

        public OutputWindow(TextWriter writer)
        {
            this.writer = writer;
        }

        public int CreatePane(ref Guid rguidPane, string pszPaneName, int fInitVisible, int fClearWithSolution)
        {
            panes[rguidPane] = new OutputWindowPane(pszPaneName, writer);
            return S_OK;
        }

        public int DeletePane(ref Guid rguidPane)
        {
            return panes.Remove(rguidPane) ? S_OK : E_FAIL;
        }

        public int GetPane(ref Guid rguidPane, out IVsOutputWindowPane ppPane)
        {
            OutputWindowPane pane;
            panes.TryGetValue(rguidPane, out pane);
            ppPane = pane;
            return pane != null ? S_OK : E_FAIL;
        }
    }

    /// <summary>
    /// A named pane that writes its text to a text writer.
    /// </summary>
    public class OutputWindowPane : IVsOutputWindowPane
    {
        private const int S_OK = 0;
        private const int E_NOTIMPL = unchecked((int)0x80004001);

        private readonly TextWriter writer;
        private string name;

        public OutputWindowPane(string name, TextWriter writer)
        {
            this.name = name;
            this.writer = writer;
        }

        public int OutputString(string pszOutputString)
        {
            writer.Write(pszOutputString);
            return S_OK;
        }

        public int OutputStringThreadSafe(string pszOutputString)
        {
            return OutputString(pszOutputString);
        }

        public int GetName(ref string pbstrPaneName)
        {
            pbstrPaneName = name;
            return S_OK;
        }

        public int SetName(string pszPaneName)
        {
            name = pszPaneName;
            return S_OK;
        }

        /// <summary>
        /// Activate and Hide only report success in this stub, while Visual Studio shows or hides
        /// the pane.
        /// </summary>
        public int Activate()
        {
            return S_OK;
        }

        public int Hide()
        {
            return S_OK;
        }

        /// <summary>
        /// Clear returns E_NOTIMPL and leaves the written text in this stub, whereas the Visual
        /// Studio pane empties itself.
        /// </summary>
        public int Clear()
        {
            return E_NOTIMPL;
        }

        public int FlushToTaskList()
        {
            return E_NOTIMPL;
        }

        public int OutputTaskItemString(string pszOutputString, VSTASKPRIORITY nPriority, VSTASKCATEGORY nCategory, string pszSubcategory, int nBitmap, string pszFilename, uint nLineNum, string pszTaskItemText)
        {
            return E_NOTIMPL;
        }

        public int OutputTaskItemStringEx(string pszOutputString, VSTASKPRIORITY nPriority, VSTASKCATEGORY nCategory, string pszSubcategory, int nBitmap, string pszFilename, uint nLineNum, string pszTaskItemText, string pszLookupKwd)
        {
            return E_NOTIMPL;
        }
    }
}

using IoTEAM.Resources;
using IoTEAM.Model;
using IoTEAM.View.Windows;
using IoTEAM.ViewModel;
using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Presentation;
using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Uml;
using Microsoft.VisualStudio.Modeling.ExtensionEnablement;
using Microsoft.VisualStudio.PlatformUI;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace IoTEAMMenuCommand
{
    /// <summary>
    /// Defines that the command is available to Class and Sequence diagrams.
    /// </summary>
    [ClassDesignerExtensionAttribute]
    [SequenceDesignerExtensionAttribute]
    // Exporting this class in this manner allows Visual Studio to share one instance of the command across all of the diagrams.
    [Export(typeof(ICommandExtension))]
    public class RunIoTEAMCommand : ICommandExtension
    {
        [Import]
        public IDiagramContext DiagramContext { get; set; }
        [Import]
        public SVsServiceProvider ServiceProvider { get; set; }
        #region "ICommandExtension Members"

        public void QueryStatus(IMenuCommand command)
        {
            // Either enabled, or not visible as being 
            // not enabled makes it down-grey.
            command.Visible = command.Enabled = true;
        }

        /// <summary>
        /// The text that is shown in the right click menu.
        /// </summary>
        public string Text
        {
            get { return StringResources.RunIoTEAM; }
        }

        /// <summary>
        /// What happens on a click of this command
        /// </summary>
        public void Execute(IMenuCommand command)
        {
            //get the output window
            IVsOutputWindow output_window = (IVsOutputWindow)this.ServiceProvider.GetService(typeof(SVsOutputWindow));
            // The same guid must reach both CreatePane and GetPane, since it is the key that finds
            // the pane just created.
            Guid guid = new Guid();
            // Convert.ToInt32(true) gives 1 for each flag, so the pane starts visible and is
            // cleared with the solution.
            output_window.CreatePane(ref guid, StringResources.IoTEAMAbbreviation, Convert.ToInt32(true), Convert.ToInt32(true));
            IVsOutputWindowPane pane;
            output_window.GetPane(ref guid, out pane);
            // Created before the try block so the catch can still write to the pane.
            LogWriter logger = new LogWriter(pane);
            try
            {
                IDiagram diagram = this.DiagramContext.CurrentDiagram;
                IModelStore modelStore = diagram.ModelStore;

                MainViewModel mainViewModel = new MainViewModel(modelStore, logger);
                IoTEAMWizard wnd = new IoTEAMWizard(mainViewModel);
                // ShowModal blocks until the wizard closes, so exceptions it raises land in the
                // catch below.
                wnd.ShowModal();
            }
            catch (Exception exc)
            {
                // Only the message reaches the pane; the stack trace is dropped.
                logger.Error(exc.Message);
            }
        }

        #endregion
    }
}

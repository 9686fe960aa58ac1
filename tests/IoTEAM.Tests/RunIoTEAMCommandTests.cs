/*
 * Checks that MEF, given the diagram context and service provider the command imports, composes
 * the one ICommandExtension, and that QueryStatus shows it as Run IoTEAM.
 */
using IoTEAMMenuCommand;
using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Presentation;
using Microsoft.VisualStudio.Modeling.ExtensionEnablement;
using Microsoft.VisualStudio.Shell;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using VisualStudioStandIn;
using Xunit;

namespace IoTEAM.Tests
{
    public class RunIoTEAMCommandTests
    {
        [Fact]
        public void TheCommandComposedByMefIsRunIoTEAMVisibleAndEnabled()
        {
            Model model = new Model();
            CompositionContainer container = new CompositionContainer(new AssemblyCatalog(typeof(RunIoTEAMCommand).Assembly));
            container.ComposeExportedValue<IDiagramContext>(new DiagramContext(new Diagram(model.Store)));
            container.ComposeExportedValue<SVsServiceProvider>(new HostServiceProvider(new OutputWindow(new StringWriter())));
            // GetExportedValue fails unless exactly one export exists and its imports are met.
            ICommandExtension command = container.GetExportedValue<ICommandExtension>();
            MenuCommand menuCommand = new MenuCommand();

            // The model store is empty, so the command is visible and enabled before any message
            // exists.
            command.QueryStatus(menuCommand);

            Assert.Equal("Run IoTEAM", command.Text);
            Assert.True(menuCommand.Visible);
            Assert.True(menuCommand.Enabled);
        }
    }
}

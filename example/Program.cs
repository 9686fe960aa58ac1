/*
 * Plays Visual Studio's host for one run. It fills a model store with a sequence diagram in which
 * a customer actor calls create and getTotal on an order, and the order calls reserve on stock;
 * every call is answered by a reply. It then composes the menu command through MEF from the
 * command's assembly. The command receives the diagram and a service provider whose output window
 * writes into a string writer. The command's status is printed first, then Execute runs, and the
 * captured pane text is printed last, even after an exception.
 */
using IoTEAMMenuCommand;
using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Presentation;
using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Uml;
using Microsoft.VisualStudio.Modeling.ExtensionEnablement;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Uml.Classes;
using Microsoft.VisualStudio.Uml.Interactions;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using VisualStudioStandIn;

namespace Example
{
    /// <summary>
    /// Does Visual Studio's part: fills a model store with one sequence diagram, composes the menu
    /// command by MEF, asks for its status and runs it.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            ModelStore modelStore = new ModelStore();
            Interaction interaction = new Interaction(modelStore, "PlaceOrder");

            Class customerClass = new Class { Name = "Customer" };
            Class orderClass = new Class { Name = "Order" };
            orderClass.AddAttribute("number");
            orderClass.AddAttribute("total");
            Class stockClass = new Class { Name = "Stock" };
            stockClass.AddAttribute("item");
            stockClass.AddAttribute("quantity");

            // The third argument true marks the customer as an actor, while order and stock are
            // plain objects whose classes carry the attributes.
            Lifeline customer = interaction.AddLifeline("customer", customerClass, true);
            Lifeline order = interaction.AddLifeline("order", orderClass);
            Lifeline stock = interaction.AddLifeline("stock", stockClass);

            Operation create = new Operation { Name = "create" }.With("item", ParameterDirectionKind.In).With("quantity", ParameterDirectionKind.In);
            Operation reserve = new Operation { Name = "reserve" }.With("item", ParameterDirectionKind.In).With("quantity", ParameterDirectionKind.In);
            Operation getTotal = new Operation { Name = "getTotal" }.With("total", ParameterDirectionKind.Return);

            interaction.AddReply(interaction.AddCall(customer, order, create));
            interaction.AddReply(interaction.AddCall(order, stock, reserve));
            interaction.AddReply(interaction.AddCall(customer, order, getTotal));

            StringWriter paneText = new StringWriter();
            AssemblyCatalog catalog = new AssemblyCatalog(typeof(RunIoTEAMCommand).Assembly);
            CompositionContainer container = new CompositionContainer(catalog);
            // Both exports must be added before GetExportedValue, because the command imports the
            // diagram context and the service provider. MEF throws if an import, or the one
            // ICommandExtension export, cannot be found.
            container.ComposeExportedValue<IDiagramContext>(new DiagramContext(new Diagram(modelStore)));
            container.ComposeExportedValue<SVsServiceProvider>(new HostServiceProvider(new OutputWindow(paneText)));
            ICommandExtension command = container.GetExportedValue<ICommandExtension>();

            MenuCommand menuCommand = new MenuCommand();
            command.QueryStatus(menuCommand);
            Console.WriteLine("{0}: visible {1}, enabled {2}", command.Text, menuCommand.Visible, menuCommand.Enabled);

            // Execute is guarded so that whatever reached the pane before a failure is still
            // printed below.
            try
            {
                command.Execute(menuCommand);
            }
            catch (Exception exc)
            {
                Console.WriteLine("Execute stopped: " + exc.Message);
            }
            Console.Write(paneText.ToString());
        }
    }
}

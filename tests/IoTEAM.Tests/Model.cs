using IoTEAM.Model;
using IoTEAM.ViewModel;
using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Uml;
using Microsoft.VisualStudio.Uml.Classes;
using Microsoft.VisualStudio.Uml.Interactions;
using System.IO;
using VisualStudioStandIn;

namespace IoTEAM.Tests
{
    /// <summary>
    /// One sequence diagram in the stand-in's model store, analysed as Execute does it.
    /// </summary>
    public class Model
    {
        public readonly ModelStore Store = new ModelStore();
        public readonly Interaction Interaction;
        public readonly StringWriter Pane = new StringWriter();

        public Model(string name = "Order")
        {
            Interaction = new Interaction(Store, name);
        }

        public static Class Type(string name, params string[] attributes)
        {
            Class type = new Class { Name = name };
            foreach (string attribute in attributes)
            {
                type.AddAttribute(attribute);
            }
            return type;
        }

        public static Operation Op(string name, params string[] inParameters)
        {
            Operation operation = new Operation { Name = name };
            foreach (string parameter in inParameters)
            {
                operation.With(parameter, ParameterDirectionKind.In);
            }
            return operation;
        }

        public Lifeline Actor(string name = "user")
        {
            return Interaction.AddLifeline(name, new Class { Name = name }, true);
        }

        public Lifeline Object(string name, params string[] attributes)
        {
            return Interaction.AddLifeline(name, Type(name, attributes));
        }

        public Message Call(Lifeline source, Lifeline target, Operation operation)
        {
            return Interaction.AddCall(source, target, operation);
        }

        public Message Reply(Message call)
        {
            return Interaction.AddReply(call);
        }

        public MainViewModel Analyse()
        {
            OutputWindow outputWindow = new OutputWindow(Pane);
            System.Guid guid = new System.Guid();
            outputWindow.CreatePane(ref guid, "ioTEAM", 1, 1);
            Microsoft.VisualStudio.Shell.Interop.IVsOutputWindowPane pane;
            outputWindow.GetPane(ref guid, out pane);
            return new MainViewModel(Store, new LogWriter(pane));
        }
    }
}

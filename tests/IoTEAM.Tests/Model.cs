/*
 * Builds sequence diagrams for the tests and analyses them the way the menu command does. A Model
 * owns one model store with one interaction. Actor and Object add lifelines, Call and Reply add
 * messages, and the static Type, Op and Names build classes, operations and name lists. Analyse
 * wraps the Pane writer in an output window pane and builds a new MainViewModel from the store.
 * Messages must therefore be added before Analyse is called, and each call analyses the diagram
 * afresh.
 */
using IoTEAM.Model;
using IoTEAM.Model.FPAModel.Classes;
using IoTEAM.ViewModel;
using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Uml;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Uml.Classes;
using Microsoft.VisualStudio.Uml.Interactions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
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

        /// <summary>
        /// An actor places an order (an EI on the ILF "order", whose attributes are number and
        /// total); the order reserves stock, which makes it a data function.
        /// </summary>
        public static Model Ordering()
        {
            Model model = new Model();
            Lifeline user = model.Actor();
            Lifeline order = model.Object("order", "number", "total");
            Lifeline stock = model.Object("stock");
            model.Reply(model.Call(user, order, Op("save", "number")));
            model.Reply(model.Call(order, stock, Op("reserve", "item")));
            return model;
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
                // Each name becomes an In parameter, in the order given.
                operation.With(parameter, ParameterDirectionKind.In);
            }
            return operation;
        }

        public static string[] Names(int count)
        {
            // Names(3) gives p1, p2 and p3; a count of 0 gives an empty array.
            return Enumerable.Range(1, count).Select(i => "p" + i).ToArray();
        }

        public Lifeline Actor(string name = "user")
        {
            // The true argument marks the lifeline as an actor, whose class has the same name.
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
            IVsOutputWindow outputWindow = new OutputWindow(Pane);
            Guid guid = new Guid();
            // The pane is created and fetched with the same guid, so the log writer gets the pane
            // whose text lands in Pane.
            outputWindow.CreatePane(ref guid, "ioTEAM", 1, 1);
            IVsOutputWindowPane pane;
            outputWindow.GetPane(ref guid, out pane);
            return new MainViewModel(Store, new LogWriter(pane));
        }

        public List<TransactionalFunction> TransactionalFunctions()
        {
            // Calls Analyse again, so the functions come from a new analysis of the current
            // diagram.
            return Analyse().FPAResults.TransactionalFunctions;
        }

        /// <summary>
        /// Records the names of the properties that a view model raises.
        /// </summary>
        public static List<string> Raised(INotifyPropertyChanged viewModel)
        {
            List<string> names = new List<string>();
            // The handler stays attached, so names are recorded in order, repeats included, for
            // every change after this call.
            viewModel.PropertyChanged += (sender, e) => names.Add(e.PropertyName);
            return names;
        }
    }
}

/*
 * Checks the warnings that analysis writes to the log pane, one per line after a header line. The
 * cases are an empty diagram, unsupported elements, classless actors, unused messages, a message
 * shared by functions, and a function found again with another type.
 */
using IoTEAM.Resources;
using Microsoft.VisualStudio.Uml.Interactions;
using System.Linq;
using Xunit;

namespace IoTEAM.Tests
{
    public class WarningTests
    {
        [Fact]
        public void AnEmptyDiagramLogsTheHeaderAndNoFunctionDetected()
        {
            Model model = new Model();

            model.Analyse();

            string[] lines = model.Pane.ToString().Split('\n');
            Assert.StartsWith("IoTEAM log at ", lines[0]);
            // An empty diagram still writes the header, then exactly two warnings in this order.
            Assert.Equal("Warning" + "No function is detected in sequence diagram.", lines[1]);
            Assert.Equal("Warning" + "No test scenario is detected in sequence diagram.", lines[2]);
        }

        [Fact]
        public void FragmentsInteractionUsesActorsWithoutClassAndUnusedMessagesAreWarned()
        {
            Model model = Model.Ordering();
            // These elements go into Store, not onto the interaction. They are still reported,
            // each with its own warning.
            model.Store.Add(new CombinedFragment());
            model.Store.Add(new InteractionUse());
            model.Interaction.AddLifeline("guest", null, true);

            model.Analyse();

            // Skip(1) drops the log header, and the length filter removes the empty string left
            // after the final newline.
            string[] warnings = model.Pane.ToString().Split('\n').Skip(1).Where(l => l.Length > 0).ToArray();
            // The warnings must come in this fixed order. "Order::reserve" is reported as unused
            // twice.
            Assert.Equal(new[]
            {
                StringResources.Warning + StringResources.CombinedFragmentsDetected,
                StringResources.Warning + StringResources.InteractionUsesDetected,
                StringResources.Warning + StringResources.ActorWithoutClassDetected + "Order::guest",
                StringResources.Warning + StringResources.UnusedMessage + "Order::reserve",
                StringResources.Warning + StringResources.UnusedMessage + "Order::reserve",
            }, warnings);
        }

        [Fact]
        public void AMessageInSeveralFunctionsIsWarned()
        {
            Model model = new Model();
            Lifeline user = model.Actor();
            Lifeline order = model.Object("order", "number");
            model.Interaction.AddCall(user, order, Model.Op("open", "number"), MessageSort.AsynchCall);
            model.Interaction.AddCall(user, order, Model.Op("close", "number"), MessageSort.AsynchCall);
            model.Interaction.AddCall(order, user, Model.Op("confirm", "number"), MessageSort.AsynchCall);
            // Two inputs and one output to the actor, plus a call into a new "log" object. The
            // asserts show this yields two functions and that "confirm" is warned as a message
            // used in several of them.
            model.Call(order, model.Object("log"), Model.Op("write", "number"));

            Assert.Equal(2, model.TransactionalFunctions().Count);
            Assert.Contains(StringResources.Warning + StringResources.MessageUsedInFewTFs + "Order::confirm\n", model.Pane.ToString());
        }

        [Fact]
        public void TheSameFunctionFoundAgainAsAnotherTypeIsWarned()
        {
            Model model = Model.Ordering();
            Lifeline user = model.Interaction.Messages[0].SourceLifeline;
            Lifeline order = model.Interaction.Messages[0].TargetLifeline;
            var notify = Model.Op("notify", "number");
            model.Interaction.AddCall(order, user, notify, MessageSort.AsynchCall);
            // The same operation goes first from order to user and then back as an input. TF 2 is
            // kept as EQ, and the attempt to add it as EI is logged with both types.
            model.Interaction.AddCall(user, order, notify, MessageSort.AsynchCall);

            Assert.Equal(2, model.TransactionalFunctions().Count);
            Assert.Contains(StringResources.Warning + StringResources.TF + " Order :: TF 2: " + StringResources.AddTFAttempt
                + StringResources.CurrentType + "EQ" + StringResources.DefinedType + "EI\n", model.Pane.ToString());
        }
    }
}

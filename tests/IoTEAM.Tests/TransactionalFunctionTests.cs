/*
 * Checks how transactional functions are found in sequence diagrams and how they are sized. Most
 * tests start from the one-message diagram built by Model.Ordering(). They add calls, replies or
 * lifelines, then read TransactionalFunctions() and assert each function's type, DET count, FTR
 * names, message list or complexity. The last theory builds functions directly to check the
 * complexity and UFP tables on their own.
 */
using IoTEAM.Model.FPAModel.Classes;
using IoTEAM.Model.FPAModel.Enumerations;
using Microsoft.VisualStudio.Uml.Classes;
using Microsoft.VisualStudio.Uml.Interactions;
using System.Linq;
using Xunit;

namespace IoTEAM.Tests
{
    public class TransactionalFunctionTests
    {
        [Fact]
        public void AnActorCallingADataFunctionWithParametersIsAnEi()
        {
            // The single Ordering message yields one function with one DET and one FTR. The EI
            // table rates that Low, worth 3 UFP.
            TransactionalFunction function = Model.Ordering().TransactionalFunctions().Single();

            Assert.Equal("Order :: TF 1", function.Name);
            Assert.Equal(TFType.EI, function.Type);
            Assert.Equal(1, function.DETCount);
            Assert.Equal(new[] { "order" }, function.FTRList.Select(d => d.Name));
            Assert.Equal(FPAComplexity.Low, function.Complexity);
            Assert.Equal(3, function.UFPCount);
        }

        [Fact]
        public void AnInputWithoutReplyIsAnEiCountingInAndInOutParameters()
        {
            Model model = Model.Ordering();
            Lifeline user = model.Interaction.Messages[0].SourceLifeline;
            Lifeline order = model.Interaction.Messages[0].TargetLifeline;
            // AsynchCall adds no reply, so the call stays an input. The In parameter "number" and
            // the InOut "total" give the DET count of 2. The Out parameter "old" adds nothing to
            // it.
            model.Interaction.AddCall(user, order, Model.Op("update", "number").With("total", ParameterDirectionKind.InOut).With("old", ParameterDirectionKind.Out), MessageSort.AsynchCall);

            // Index 0 is always the function from the Ordering message, so the added call is read
            // at index 1.
            TransactionalFunction function = model.TransactionalFunctions()[1];

            Assert.Equal("Order :: TF 2", function.Name);
            Assert.Equal(TFType.EI, function.Type);
            Assert.Equal(2, function.DETCount);
        }

        [Theory]
        [InlineData("number", false, TFType.EQ)]
        [InlineData("price", false, TFType.EO)]
        [InlineData("number", true, TFType.EO)]
        public void ARoundTripReturningOnlyAttributesIsAnEqElseAnEo(string returned, bool otherType, TFType type)
        {
            Model model = Model.Ordering();
            Lifeline user = model.Interaction.Messages[0].SourceLifeline;
            Lifeline order = model.Interaction.Messages[0].TargetLifeline;
            // The return parameter decides the type. "number" with no class type gives EQ. "price"
            // gives EO, and so does "number" typed as a new Class. The DET count stays 2 in every
            // row.
            Operation find = Model.Op("find", "id").With("total", ParameterDirectionKind.Out).With(returned, ParameterDirectionKind.Return, otherType ? new Class() : null);
            // The reply closes the call into a round trip from the actor and back.
            model.Reply(model.Call(user, order, find));

            TransactionalFunction function = model.TransactionalFunctions()[1];

            Assert.Equal(type, function.Type);
            Assert.Equal(2, function.DETCount);
            Assert.Equal(new[] { "order" }, function.FTRList.Select(d => d.Name));
        }

        [Theory]
        [InlineData(true, "total", TFType.EQ)]
        [InlineData(false, "total", TFType.EQ)]
        [InlineData(true, "summary", TFType.EO)]
        public void AnOutputFromADataFunctionToAnActorIsAnEqOrAnEo(bool withReply, string parameter, TFType type)
        {
            Model model = Model.Ordering();
            Lifeline user = model.Interaction.Messages[0].SourceLifeline;
            Lifeline order = model.Interaction.Messages[0].TargetLifeline;
            // With withReply the message is a SynchCall followed by a reply, otherwise an
            // AsynchCall. "total" gives EQ either way. "summary" gives EO.
            Message notify = model.Interaction.AddCall(order, user, Model.Op("notify", parameter), withReply ? MessageSort.SynchCall : MessageSort.AsynchCall);
            if (withReply)
            {
                model.Reply(notify);
            }

            TransactionalFunction function = model.TransactionalFunctions()[1];

            Assert.Equal(type, function.Type);
            Assert.Equal(1, function.DETCount);
        }

        [Fact]
        public void AnInputFromOneActorAndAnOutputToAnotherAreSeparateFunctions()
        {
            Model model = Model.Ordering();
            Lifeline order = model.Interaction.Messages[0].TargetLifeline;
            Lifeline clerk = model.Actor("clerk");
            Lifeline courier = model.Actor("courier");
            model.Interaction.AddCall(clerk, order, Model.Op("ship", "number"), MessageSort.AsynchCall);
            model.Interaction.AddCall(order, courier, Model.Op("deliver", "address"), MessageSort.AsynchCall);

            // Skip(1) drops the Ordering function, leaving ship and deliver in the order they were
            // added.
            var functions = model.TransactionalFunctions().Skip(1).ToList();

            // The input from clerk and the output to courier do not merge. Each becomes its own
            // function holding exactly one message.
            Assert.Equal(new[] { "ship", "deliver" }, functions.Select(f => f.TFMessagesList.Single().Name));
            Assert.Equal(new[] { TFType.EI, TFType.EO }, functions.Select(f => f.Type).ToArray());
        }

        [Fact]
        public void ADominantPathThroughSeveralDataFunctionsIsOneFunction()
        {
            Model model = new Model();
            Lifeline user = model.Actor();
            Lifeline order = model.Object("order", "number", "total");
            Lifeline stock = model.Object("stock", "item");
            // place returns "number" and is answered only after the nested reserve call has its
            // reply. That yields four messages: place, reserve and the two replies.
            Message place = model.Call(user, order, Model.Op("place", "item").With("number", ParameterDirectionKind.Return));
            model.Reply(model.Call(order, stock, Model.Op("reserve", "item")));
            model.Reply(place);

            TransactionalFunction function = model.TransactionalFunctions().Single();

            Assert.Equal(4, function.TFMessagesList.Count);
            Assert.Equal(TFType.EQ, function.Type);
            Assert.Equal(1, function.DETCount);
            // The path touches both objects, so both count as FTRs, in the order they are reached.
            Assert.Equal(new[] { "order", "stock" }, function.FTRList.Select(d => d.Name));
        }

        [Fact]
        public void AChainOfCallsBackToTheActorReferencesEachDataFunction()
        {
            Model model = new Model();
            Lifeline user = model.Actor();
            Lifeline order = model.Object("order", "number");
            Lifeline stock = model.Object("stock", "item");
            model.Call(user, order, Model.Op("place", "item"));
            model.Call(order, stock, Model.Op("reserve", "item"));
            // None of the calls is replied to. The chain still ends back at the actor, so the
            // three calls form one function that references order and stock.
            model.Call(stock, user, Model.Op("show", "item"));

            TransactionalFunction function = model.TransactionalFunctions().Single();

            Assert.Equal(3, function.TFMessagesList.Count);
            Assert.Equal(new[] { "order", "stock" }, function.FTRList.Select(d => d.Name));
        }

        [Fact]
        public void TheCallsOfAnActorWithoutClassAreLeftoverPairs()
        {
            Model model = Model.Ordering();
            Lifeline order = model.Interaction.Messages[0].TargetLifeline;
            // AddLifeline with a null class and true makes "guest" an actor without a class. Its
            // calls cannot start a function on their own and come out as call and reply pairs.
            Lifeline guest = model.Interaction.AddLifeline("guest", null, true);
            model.Reply(model.Call(guest, order, Model.Op("cancel", "number")));
            model.Reply(model.Call(guest, order, Model.Op("status").With("total", ParameterDirectionKind.Return)));

            var functions = model.TransactionalFunctions().Skip(1).ToList();

            // cancel, which returns nothing, is an EI. status, which returns "total", is an EQ.
            // Each holds its call and reply, two messages.
            Assert.Equal(new[] { TFType.EI, TFType.EQ }, functions.Select(f => f.Type).ToArray());
            Assert.All(functions, f => Assert.Equal(2, f.TFMessagesList.Count));
        }

        [Fact]
        public void TheSameFunctionFoundTwiceIsAddedOnce()
        {
            Model model = Model.Ordering();
            Message save = model.Interaction.Messages[0];
            // This repeats the operation of the Ordering message between the same lifelines, so
            // the same function is found a second time.
            model.Reply(model.Call(save.SourceLifeline, save.TargetLifeline, (Operation)save.GetOperation()));

            Assert.Single(model.TransactionalFunctions());
            // The repeat is dropped without writing anything about "save" to the log pane.
            Assert.DoesNotContain("save", model.Pane.ToString());
        }

        /// <summary>
        /// Rows sit on either side of the table limits. For EI: up to 1 FTR stays Low up to 15
        /// DETs, 2 FTRs stay Low up to 4 DETs, and 3 or more FTRs are at least Average. For EO and
        /// EQ: up to 1 FTR is Low up to 19 DETs, 2 to 3 FTRs are Low up to 5 DETs, and 4 FTRs are
        /// Average at 5 DETs. UFP per level (Low, Average, High) is 3, 4, 6 for EI and EQ, and 4,
        /// 5, 7 for EO.
        /// </summary>
        [Theory]
        [InlineData(TFType.EI, 1, 15, FPAComplexity.Low, 3)]
        [InlineData(TFType.EI, 2, 4, FPAComplexity.Low, 3)]
        [InlineData(TFType.EI, 1, 16, FPAComplexity.Average, 4)]
        [InlineData(TFType.EI, 2, 5, FPAComplexity.Average, 4)]
        [InlineData(TFType.EI, 3, 4, FPAComplexity.Average, 4)]
        [InlineData(TFType.EI, 2, 16, FPAComplexity.High, 6)]
        [InlineData(TFType.EI, 3, 5, FPAComplexity.High, 6)]
        [InlineData(TFType.EO, 1, 19, FPAComplexity.Low, 4)]
        [InlineData(TFType.EO, 3, 5, FPAComplexity.Low, 4)]
        [InlineData(TFType.EO, 1, 20, FPAComplexity.Average, 5)]
        [InlineData(TFType.EO, 2, 6, FPAComplexity.Average, 5)]
        [InlineData(TFType.EO, 4, 5, FPAComplexity.Average, 5)]
        [InlineData(TFType.EO, 3, 20, FPAComplexity.High, 7)]
        [InlineData(TFType.EQ, 4, 6, FPAComplexity.High, 6)]
        [InlineData(TFType.EQ, 1, 1, FPAComplexity.Low, 3)]
        [InlineData(TFType.EQ, 2, 19, FPAComplexity.Average, 4)]
        public void ComplexityAndUfpFollowTheTablesOfEiAndOfEoAndEq(TFType type, int ftrs, int dets, FPAComplexity complexity, int ufp)
        {
            TransactionalFunction function = new TransactionalFunction { Type = type, DETCount = dets };
            for (int i = 0; i < ftrs; i++)
            {
                // Every data function gets a distinct name, so each added one raises the FTR count
                // by one.
                function.AddNewDataFunction(new DataFunction { Name = "d" + i });
            }

            Assert.Equal(complexity, function.Complexity);
            Assert.Equal(ufp, function.UFPCount);
        }
    }
}

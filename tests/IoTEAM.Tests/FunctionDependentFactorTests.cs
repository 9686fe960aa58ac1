/*
 * Checks the details window of a transactional function. It covers the ratings the window offers,
 * the factor and dynamic test points they give, and the interfacing derived from the ILFs the
 * function uses. It also checks the change notifications that keep the wizard's totals in step.
 * Details opens a function's view model through the wizard's own command, and SharedIlf builds a
 * diagram in which seven functions share the ILF order. The Ordering diagram yields one EI of 10
 * extended function points whose factor starts at 0.9.
 */
using IoTEAM.Model.FPAModel.Classes;
using IoTEAM.Model.FPAModel.Enumerations;
using IoTEAM.Model.TPAModel.Classes;
using IoTEAM.Model.TPAModel.Enumerations;
using IoTEAM.Resources;
using IoTEAM.ViewModel;
using Microsoft.VisualStudio.Uml.Classes;
using Microsoft.VisualStudio.Uml.Interactions;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace IoTEAM.Tests
{
    public class FunctionDependentFactorTests
    {
        /// <summary>
        /// Opens the details of a function as the wizard's details button does.
        /// </summary>
        private static FunctionDependentFactorViewModel Details(MainViewModel wizard, int function)
        {
            // The wizard's window callback is replaced so that the details command builds the view
            // model here instead of showing a window. Details stays null if the command never
            // calls it.
            FunctionDependentFactorViewModel details = null;
            wizard.ShowFunctionDependentFactorWindow = (obj) => details = new FunctionDependentFactorViewModel(wizard, (FunctionDependentFactor)obj);
            wizard.FunctionDependentFactorDetailsCommand.Execute(wizard.FunctionDependentFactors[function]);
            return details;
        }

        /// <summary>
        /// Six inputs on the ILF "order" and one output from it, the last function.
        /// </summary>
        private static MainViewModel SharedIlf()
        {
            Model model = Model.Ordering();
            Lifeline user = model.Interaction.Messages[0].SourceLifeline;
            Lifeline order = model.Interaction.Messages[0].TargetLifeline;
            // Save2 to save6, each with a reply, join the first save. That gives six inputs at
            // indices 0 to 5 and leaves the priced output at index 6.
            for (int i = 2; i <= 6; i++)
            {
                model.Reply(model.Call(user, order, Model.Op("save" + i, "number")));
            }
            model.Reply(model.Call(user, order, Model.Op("price").With("price", ParameterDirectionKind.Return)));
            return model.Analyse();
        }

        [Fact]
        public void TheDetailsOfAFunctionGiveItsFactorAndTestPointsAndRefreshTheTotals()
        {
            MainViewModel wizard = Model.Ordering().Analyse();
            FunctionDependentFactorViewModel details = Details(wizard, 0);
            var raised = Model.Raised(wizard);

            Assert.Single(wizard.FunctionDependentFactors);
            Assert.Equal(10, details.FunctionDependentFactor.ExtendedFPCount);
            Assert.Equal(0.9, details.FactorValue, 6);
            Assert.Equal(9, details.DynamicTestPoints, 6);

            // Setting the high flag raises the factor from 0.9 to 1.2, so 10 × 1.2 = 12. The radio
            // command and clearing the normal flag afterwards leave High in place.
            details.IsUserImportanceHigh = true;
            details.ChangeSelectedRadioButtonCommand.Execute(StringResources.UserImportance);
            details.IsUserImportanceNormal = false;

            Assert.Equal(UserImportance.High, details.UserImportance);
            Assert.Equal(12, details.DynamicTestPoints, 6);
            Assert.Equal(12, wizard.DynamicTestPointsForAllFunctions, 6);
            Assert.Equal(12, wizard.TotalTestPoints, 6);
            // Each wizard total appears exactly once, which shows that the later radio command and
            // flag change raised none of them again.
            Assert.Equal(new[] { "DynamicTestPointsForAllFunctions", "TotalTestPoints", "PrimaryTestHours", "TotalTestHours" },
                raised.Where(name => name != "FunctionDependentFactors"));
        }

        [Theory]
        [InlineData("IsUserImportanceLow", 0.75, "UserImportance", "IsUserImportanceLow", "IsUserImportanceNormal", "IsUserImportanceHigh")]
        [InlineData("IsUserImportanceHigh", 1.2, "UserImportance", "IsUserImportanceLow", "IsUserImportanceNormal", "IsUserImportanceHigh")]
        [InlineData("IsUsageIntensityLow", 0.8, "UsageIntensity", "IsUsageIntensityLow", "IsUsageIntensityNormal", "IsUsageIntensityHigh")]
        [InlineData("IsUsageIntensityHigh", 1.1, "UsageIntensity", "IsUsageIntensityLow", "IsUsageIntensityNormal", "IsUsageIntensityHigh")]
        [InlineData("IsComplexityLow", 0.75, "Complexity", "IsComplexityLow", "IsComplexityNormal", "IsComplexityHigh")]
        [InlineData("IsComplexityHigh", 1.2, "Complexity", "IsComplexityLow", "IsComplexityNormal", "IsComplexityHigh")]
        [InlineData("IsSimilarToAnother", 0.54, "Uniformity", "IsSimilarToAnother", "IsNonSimilarToAnother")]
        public void EachRatingSelectsItsOptionAndChangesTheFactor(string option, double factorValue, params string[] flags)
        {
            FunctionDependentFactorViewModel details = Details(Model.Ordering().Analyse(), 0);
            var raised = Model.Raised(details);

            // The option is set by reflection so that one theory covers every rating. The raised
            // names are the rating, its flags, then FactorValue and DynamicTestPoints.
            typeof(FunctionDependentFactorViewModel).GetProperty(option).SetValue(details, true);

            Assert.True((bool)typeof(FunctionDependentFactorViewModel).GetProperty(option).GetValue(details));
            // Each value moves the 0.9 of an otherwise normal EI: low importance gives 0.75, and
            // being similar to another function multiplies 0.9 by 0.6, giving 0.54.
            Assert.Equal(factorValue, details.FactorValue, 6);
            Assert.Equal(details.FunctionDependentFactor.ExtendedFPCount * details.FactorValue, details.DynamicTestPoints, 6);
            Assert.Equal(flags.Concat(new[] { "FactorValue", "DynamicTestPoints" }), raised);
        }

        [Fact]
        public void TheIlfsOfAnOutputCanBeUncheckedWhichMovesItsInterfacing()
        {
            MainViewModel wizard = SharedIlf();
            FunctionDependentFactorViewModel output = Details(wizard, 6);
            FunctionDependentFactorViewModel input = Details(wizard, 0);
            // The output uses only the ILF order, which all six inputs also use.
            var order = output.ModificationInfo.Keys.Single();
            var raised = Model.Raised(output);

            Assert.Equal(TFType.EO, output.FunctionDependentFactor.Operation.Type);
            Assert.Equal(Interfacing.Normal, output.Interfacing);
            // Only the output may uncheck order; for the input the box is checked and cannot be
            // changed.
            Assert.True(output.CheckBoxCommand.CanExecute(order));
            Assert.False(input.CheckBoxCommand.CanExecute(order));
            Assert.True(input.ModificationInfo[order]);

            output.CheckBoxCommand.Execute(order);

            Assert.False(output.ModificationInfo[order]);
            // Unchecking order drops the output's interfacing from Normal to Low, which in turn
            // raises the three interfacing flags, the factor and the test points.
            Assert.Equal(Interfacing.Low, output.Interfacing);
            Assert.True(output.IsInterfacingLow);
            Assert.Equal(new[] { "ModificationInfo", "Interfacing", "IsInterfacingLow", "IsInterfacingNormal", "IsInterfacingHigh", "FactorValue", "DynamicTestPoints" }, raised);
        }

        [Fact]
        public void AnInputModifyingIlfsThatNoOtherFunctionUsesHasLowInterfacing()
        {
            TransactionalFunction input = new TransactionalFunction { Type = TFType.EI, TFMessagesList = new List<Message>() };
            foreach (string name in new[] { "order", "stock" })
            {
                DataFunction ilf = new DataFunction { Name = name };
                input.AddNewDataFunction(ilf);
                // The link is made in both directions, as the analysis would make it. Neither ILF
                // has another function, so interfacing is Low.
                ilf.AddNewTransactionalFunction(input);
            }

            Assert.Equal(Interfacing.Low, new FunctionDependentFactor(input).Interfacing);
        }

        [Fact]
        public void OnlyTheInterfacingRadioButtonsAreRefused()
        {
            FunctionDependentFactorViewModel details = Details(Model.Ordering().Analyse(), 0);

            // Interfacing is refused because it follows from the ILF checkboxes, while the other
            // ratings may be chosen.
            Assert.False(details.ChangeSelectedRadioButtonCommand.CanExecute(StringResources.Interfacing));
            Assert.True(details.ChangeSelectedRadioButtonCommand.CanExecute(StringResources.UserImportance));
            Assert.True(details.ChangeSelectedRadioButtonCommand.CanExecute(StringResources.Uniformity));
        }
    }
}

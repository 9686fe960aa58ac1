/*
 * Drives the MainViewModel returned by Analyse() on the Ordering diagram. It checks the FPA
 * figures on the first wizard step, the Next and Back commands with their change notifications,
 * and that Cancel and the details command call the delegates the caller assigns.
 */
using IoTEAM.Model.FPAModel.Enumerations;
using IoTEAM.Model.TPAModel.Classes;
using IoTEAM.View.Enumerations;
using IoTEAM.ViewModel;
using System;
using System.Linq;
using Xunit;

namespace IoTEAM.Tests
{
    public class WizardTests
    {
        [Fact]
        public void TheFirstStepShowsTheDataAndTransactionalFunctionsWithTheirFigures()
        {
            MainViewModel wizard = Model.Ordering().Analyse();

            Assert.Equal(WizardSteps.FPAResults, wizard.WizardSteps);
            var dataFunction = wizard.FPAResults.DataFunctions.Single();
            // The data function is an ILF with 2 DETs and 1 RET, rated Low and worth 7 UFP.
            Assert.Equal(new object[] { "order", DFType.ILF, 2, 1, FPAComplexity.Low, 7 },
                new object[] { dataFunction.Name, dataFunction.Type, dataFunction.DETCount, dataFunction.RETCount, dataFunction.Complexity, dataFunction.UFPCount });
            var function = wizard.FPAResults.TransactionalFunctions.Single();
            Assert.Equal(new object[] { "Order :: TF 1", TFType.EI, 1, 1, FPAComplexity.Low, 3 },
                new object[] { function.Name, function.Type, function.DETCount, function.FTRCount, function.Complexity, function.UFPCount });
        }

        [Fact]
        public void NextWalksTheEightStepsAndBackReturnsToTheFirst()
        {
            MainViewModel wizard = Model.Ordering().Analyse();
            var steps = Enum.GetValues(typeof(WizardSteps)).Cast<WizardSteps>().ToList();
            var raised = Model.Raised(wizard);
            int requeried = 0;
            // Both handlers count into the same variable, so it sums the requery events of the two
            // commands.
            wizard.BackCommand.CanExecuteChanged += (sender, e) => requeried++;
            wizard.NextCommand.CanExecuteChanged += (sender, e) => requeried++;

            // On the first step Back is disabled, and executing it anyway throws.
            Assert.False(wizard.BackCommand.CanExecute(null));
            Assert.Throws<InvalidOperationException>(() => wizard.BackCommand.Execute(null));
            foreach (WizardSteps step in steps.Skip(1))
            {
                Assert.True(wizard.NextCommand.CanExecute(null));
                wizard.NextCommand.Execute(null);
                Assert.Equal(step, wizard.WizardSteps);
            }
            Assert.False(wizard.NextCommand.CanExecute(null));
            Assert.Throws<InvalidOperationException>(() => wizard.NextCommand.Execute(null));
            // Take(7).Reverse() expects steps seven down to one, ending on the first.
            foreach (WizardSteps step in steps.Take(7).Reverse())
            {
                Assert.True(wizard.BackCommand.CanExecute(null));
                wizard.BackCommand.Execute(null);
                Assert.Equal(step, wizard.WizardSteps);
            }

            // Seven steps forward and seven back make 14 changes. Each change raises
            // CanExecuteChanged on both commands, which gives 28.
            Assert.Equal(14 * 2, requeried);
            Assert.Equal(14, raised.Count(name => name == "WizardSteps"));
            // Every change also raises the visibility property of every step, not only the two
            // steps involved.
            Assert.All(steps, step => Assert.Equal(14, raised.Count(name => name == "WizardSteps" + step + "Visibility")));
        }

        [Fact]
        public void CancelAndTheDetailsButtonCallWhatTheWizardSets()
        {
            MainViewModel wizard = Model.Ordering().Analyse();
            object cancelled = null;
            FunctionDependentFactor shown = null;
            wizard.Cancel = (obj) => cancelled = obj;
            // The view model calls these assigned delegates and passes on the command parameter
            // unchanged.
            wizard.ShowFunctionDependentFactorWindow = (obj) => shown = (FunctionDependentFactor)obj;

            wizard.CancelCommand.Execute("finish");
            wizard.FunctionDependentFactorDetailsCommand.Execute(wizard.FunctionDependentFactors[0]);

            Assert.Equal("finish", cancelled);
            // The first factor's Operation is the same object as the first transactional function
            // in the FPA results.
            Assert.Same(wizard.FPAResults.TransactionalFunctions[0], shown.Operation);
        }
    }
}

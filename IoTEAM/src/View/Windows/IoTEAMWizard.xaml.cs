using IoTEAM.Model.TPAModel.Classes;
using IoTEAM.ViewModel;
using Microsoft.VisualStudio.PlatformUI;

namespace IoTEAM.View.Windows
{
    /// <summary>
    /// The eight-step wizard of the test point analysis, over the results of the function point analysis.
    /// </summary>
    public partial class IoTEAMWizard : DialogWindow
    {
        /// <summary>
        /// Creates the wizard with the view model as its data context.
        /// </summary>
        /// <param name="mainViewModel">The view model of the wizard.</param>
        public IoTEAMWizard(MainViewModel mainViewModel)
        {
            InitializeComponent();
            DataContext = mainViewModel;
            mainViewModel.Cancel = (obj) => Close();
            mainViewModel.ShowFunctionDependentFactorWindow = (obj) =>
            {
                FunctionDependentFactorViewModel viewModel = new FunctionDependentFactorViewModel(mainViewModel, (FunctionDependentFactor)obj);
                FunctionDependentFactorWindow window = new FunctionDependentFactorWindow(viewModel);
                window.ShowModal();
            };
        }
    }
}

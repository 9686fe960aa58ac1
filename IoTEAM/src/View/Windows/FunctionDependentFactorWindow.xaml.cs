using IoTEAM.ViewModel;
using Microsoft.VisualStudio.PlatformUI;

namespace IoTEAM.View.Windows
{
    /// <summary>
    /// The details of one function: its ratings, the ILFs it modifies and its test points.
    /// </summary>
    public partial class FunctionDependentFactorWindow : DialogWindow
    {
        /// <summary>
        /// Creates the window with the view model of one function as its data context.
        /// </summary>
        /// <param name="viewModel">The view model of the function.</param>
        public FunctionDependentFactorWindow(FunctionDependentFactorViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}

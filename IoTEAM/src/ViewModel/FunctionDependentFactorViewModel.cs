/*
 * Wraps one FunctionDependentFactor for data binding, exposing each of its enum settings both as
 * the enum and as one boolean per choice, so radio buttons can bind to them. Every setter writes
 * straight into the wrapped factor and then raises change notices for the enum, its flags,
 * FactorValue and DynamicTestPoints, which are recomputed from the factor on each read.
 * Interfacing has no setter here, and its notices are raised only after CheckBoxCommand toggles an
 * entry in the factor's modification dictionary. Both commands end in UpdateMainViewModel, which
 * asks the owning MainViewModel to refresh its factors and totals.
 */
using IoTEAM.Model.FPAModel.Classes;
using IoTEAM.Model.TPAModel.Classes;
using IoTEAM.Model.TPAModel.Enumerations;
using IoTEAM.Resources;
using System.Collections.Generic;

namespace IoTEAM.ViewModel
{
    public class FunctionDependentFactorViewModel: ViewModelBase
    {
        /// <summary>
        /// The wrapped factor. All settings are read from it and written to it directly, and
        /// nothing is cached in this class.
        /// </summary>
        private FunctionDependentFactor functionDependentFactor;
        /// <summary>
        /// Owner view model. It supplies QualityDependentFactor for DynamicTestPoints and receives
        /// total refreshes, so it must be non-null before that property is read or a command runs.
        /// </summary>
        private MainViewModel mainViewModel;

        public FunctionDependentFactor FunctionDependentFactor => functionDependentFactor;

        public UserImportance UserImportance
        {
            get
            {
                return functionDependentFactor.UserImportance;
            }
            set
            {
                functionDependentFactor.UserImportance = value;
                // FactorValue and DynamicTestPoints are computed on read, so raising them here
                // makes bound views query the new values after the change.
                OnPropertyChanged("UserImportance");
                OnPropertyChanged("IsUserImportanceLow");
                OnPropertyChanged("IsUserImportanceNormal");
                OnPropertyChanged("IsUserImportanceHigh");
                OnPropertyChanged("FactorValue");
                OnPropertyChanged("DynamicTestPoints");
            }
        }

        public bool IsUserImportanceLow
        {
            get => UserImportance == UserImportance.Low;
            // Writing true selects Low; writing false keeps the current choice. The same holds for
            // every flag setter below.
            set => UserImportance = value ? UserImportance.Low : UserImportance;
        }

        public bool IsUserImportanceNormal
        {
            get => UserImportance == UserImportance.Normal;
            set => UserImportance = value ? UserImportance.Normal : UserImportance;
        }

        public bool IsUserImportanceHigh
        {
            get => UserImportance == UserImportance.High;
            set => UserImportance = value ? UserImportance.High : UserImportance;
        }


        public UsageIntensity UsageIntensity
        {
            get
            {
                return functionDependentFactor.UsageIntensity;
            }
            set
            {
                functionDependentFactor.UsageIntensity = value;
                OnPropertyChanged("UsageIntensity");
                OnPropertyChanged("IsUsageIntensityLow");
                OnPropertyChanged("IsUsageIntensityNormal");
                OnPropertyChanged("IsUsageIntensityHigh");
                OnPropertyChanged("FactorValue");
                OnPropertyChanged("DynamicTestPoints");
            }
        }

        public bool IsUsageIntensityLow
        {
            // For usage intensity, the flags Low, Normal and High map to FewTimesADay,
            // ManyTimesADay and Continuously.
            get => UsageIntensity == UsageIntensity.FewTimesADay;
            set => UsageIntensity = value ? UsageIntensity.FewTimesADay : UsageIntensity;
        }

        public bool IsUsageIntensityNormal
        {
            get => UsageIntensity == UsageIntensity.ManyTimesADay;
            set => UsageIntensity = value ? UsageIntensity.ManyTimesADay : UsageIntensity;
        }

        public bool IsUsageIntensityHigh
        {
            get => UsageIntensity == UsageIntensity.Continuously;
            set => UsageIntensity = value ? UsageIntensity.Continuously : UsageIntensity;
        }

        /// <summary>
        /// Read-only, as are its three flags below, so views bound to them can only display the
        /// value.
        /// </summary>
        public Interfacing Interfacing => functionDependentFactor.Interfacing;

        public bool IsInterfacingLow => Interfacing == Interfacing.Low;

        public bool IsInterfacingNormal => Interfacing == Interfacing.Normal;

        public bool IsInterfacingHigh => Interfacing == Interfacing.High;

        public Complexity Complexity
        {
            get
            {
                return functionDependentFactor.Complexity;
            }
            set
            {
                functionDependentFactor.Complexity = value;
                OnPropertyChanged("Complexity");
                OnPropertyChanged("IsComplexityLow");
                OnPropertyChanged("IsComplexityNormal");
                OnPropertyChanged("IsComplexityHigh");
                OnPropertyChanged("FactorValue");
                OnPropertyChanged("DynamicTestPoints");
            }
        }

        public bool IsComplexityLow
        {
            // For complexity, the flags map to LessThan6Condistions, From6To11Conditions and
            // MoreThan11Conditions.
            get => Complexity == Complexity.LessThan6Condistions;
            set => Complexity = value ? Complexity.LessThan6Condistions : Complexity;
        }

        public bool IsComplexityNormal
        {
            get => Complexity == Complexity.From6To11Conditions;
            set => Complexity = value ? Complexity.From6To11Conditions : Complexity;
        }

        public bool IsComplexityHigh
        {
            get => Complexity == Complexity.MoreThan11Conditions;
            set => Complexity = value ? Complexity.MoreThan11Conditions : Complexity;
        }

        public Uniformity Uniformity
        {
            get
            {
                return functionDependentFactor.Uniformity;
            }
            set
            {
                functionDependentFactor.Uniformity = value;
                OnPropertyChanged("Uniformity");
                OnPropertyChanged("IsSimilarToAnother");
                OnPropertyChanged("IsNonSimilarToAnother");
                OnPropertyChanged("FactorValue");
                OnPropertyChanged("DynamicTestPoints");
            }
        }

        /// <summary>
        /// Uniformity has two choices, so it has only two flags.
        /// </summary>
        public bool IsSimilarToAnother
        {
            get => Uniformity == Uniformity.SimilarToAnother;
            set => Uniformity = value ? Uniformity.SimilarToAnother : Uniformity;
        }

        public bool IsNonSimilarToAnother
        {
            get => Uniformity == Uniformity.NonSimilarToAnother;
            set => Uniformity = value ? Uniformity.NonSimilarToAnother : Uniformity;
        }

        /// <summary>
        /// Maps each data function to a flag. Because this is the factor's own dictionary, toggling
        /// an entry changes the factor itself.
        /// </summary>
        public Dictionary<DataFunction, bool> ModificationInfo => functionDependentFactor.ILFsModifiedByFunctionDictionary;

        public double FactorValue => functionDependentFactor.CountFactorValue();

        /// <summary>
        /// True only when the operation type is EO. It gates CheckBoxCommand, so the modification
        /// checkboxes are disabled for every other type.
        /// </summary>
        public bool IsInterfacingEditionEnabled => FunctionDependentFactor.Operation.Type == IoTEAM.Model.FPAModel.Enumerations.TFType.EO;

        /// <summary>
        /// Combines this factor with the main view model's quality factor, so it is recomputed on
        /// every read.
        /// </summary>
        public double DynamicTestPoints => FunctionDependentFactor.CountDynamicTestPoints(mainViewModel.QualityDependentFactor);

        public RelayCommand ChangeSelectedRadioButtonCommand { get; set; }

        public RelayCommand CheckBoxCommand { get; set; }

        /// <summary>
        /// The property setters do not call this method. Main totals update only when one of the
        /// commands runs, so changing a setting without also firing
        /// ChangeSelectedRadioButtonCommand leaves those totals stale.
        /// </summary>
        private void UpdateMainViewModel()
        {
            mainViewModel.UpdateFunctionDependentFactors();
            mainViewModel.NotifyOfPropertyChange("DynamicTestPointsForAllFunctions");
            mainViewModel.NotifyOfPropertyChange("TotalTestPoints");
            mainViewModel.NotifyOfPropertyChange("PrimaryTestHours");
            mainViewModel.NotifyOfPropertyChange("TotalTestHours");
        }

        public FunctionDependentFactorViewModel(MainViewModel mainVM, FunctionDependentFactor fdf)
        {
            mainViewModel = mainVM;
            functionDependentFactor = fdf;
            // Ignores its parameter and only refreshes the main view model, because the
            // radio-button change itself reaches the factor through the flag bindings.
            ChangeSelectedRadioButtonCommand = new RelayCommand((obj) =>
            {
                UpdateMainViewModel();
            },
            //protected from the change
            (obj) =>
            {
                // CanExecute returns false only when the parameter equals
                // StringResources.Interfacing, which keeps the interfacing radio group disabled. A
                // null or non-string parameter yields true.
                string param = obj as string;
                if (param == StringResources.Interfacing)
                {
                    return false;
                }
                return true;
            });

            CheckBoxCommand = new RelayCommand((obj) =>
            {
                // A null or non-DataFunction parameter is ignored. A DataFunction that is not
                // already a key makes the indexer read throw KeyNotFoundException.
                DataFunction param = obj as DataFunction;
                if (param != null)
                {
                    // Flips the stored flag, so true becomes false and false becomes true.
                    ModificationInfo[param] = !ModificationInfo[param];
                    // Raises Interfacing, its flags and the computed values, so bound views read
                    // them again after the toggle.
                    OnPropertyChanged("ModificationInfo");
                    OnPropertyChanged("Interfacing");
                    OnPropertyChanged("IsInterfacingLow");
                    OnPropertyChanged("IsInterfacingNormal");
                    OnPropertyChanged("IsInterfacingHigh");
                    OnPropertyChanged("FactorValue");
                    OnPropertyChanged("DynamicTestPoints");
                    UpdateMainViewModel();
                }
            },
            (obj) =>
            {
                // Reevaluated against the operation type each time, so the checkboxes are enabled
                // only for EO operations.
                return IsInterfacingEditionEnabled;
            });
        }
    }
}

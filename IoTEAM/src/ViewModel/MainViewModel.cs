/*
 * Drives a step-by-step estimation wizard for a WPF view. The constructor runs a function point
 * analysis over the UML model store and feeds its results into a test point analysis, and both are
 * exposed through bindable properties and relay commands. Each user choice is written straight
 * into the TPAExecutor, its quality-dependent factor or its environmental factor. The setter then
 * raises notifications for the choice, its radio-button flags and each figure computed from it,
 * through to total test hours. Computed figures are not cached; each getter asks the executor to
 * recompute, so the notifications keep the view current. WizardSteps holds the page, which Back
 * and Next move along a fixed chain of eight steps.
 */
namespace IoTEAM.ViewModel
{
    using Microsoft.VisualStudio.ArchitectureTools.Extensibility.Uml;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using IoTEAM.Model.FPAModel.Classes;
    using IoTEAM.Resources;
    using Model.TPAModel.Classes;
    using Model.TPAModel.Enumerations;
    using System.Windows;
    using IoTEAM.Model;

    /// <summary>
    /// ViewModel class for the basic wizard view.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// The FPAExecutor.
        /// </summary>
        FPAExecutor fpaExecutor;

        /// <summary>
        /// The TPAExecutor.
        /// </summary>
        TPAExecutor tpaExecutor;

        /// <summary>
        /// A list of FunctionDependentFactors.
        /// </summary>
        List<FunctionDependentFactor> functionDependentFactors;
        /// <summary>
        /// Writer handed in by the caller. It is passed on to the FPAExecutor and returned
        /// unchanged by the Log property; this class never writes to it itself.
        /// </summary>
        LogWriter log;

        /// <summary>
        /// The wizard step.
        /// </summary>
        View.Enumerations.WizardSteps wizardSteps = View.Enumerations.WizardSteps.FPAResults;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainViewModel"/> class.
        /// </summary>
        /// <param name="modelStore">The IModelStore containing the model created by the user in the Modeler.</param>
        /// <param name="log">The log writer.</param>
        public MainViewModel(IModelStore modelStore, LogWriter log)
        {
            // The log is stored first so that it is in place before the FPAExecutor that shares it
            // is created at the end of the constructor.
            this.log = log;

            // The lambda reads ShowFunctionDependentFactorWindow when the command runs, not when
            // it is built. The view can therefore assign the delegate after construction, and the
            // command parameter is passed through to it untouched.
            FunctionDependentFactorDetailsCommand = new RelayCommand(
                (obj) =>
                {
                    // If the view has not assigned the delegate by the time the command runs,
                    // invoking it throws a NullReferenceException.
                    this.ShowFunctionDependentFactorWindow(obj);
                },
                (obj) => true);

            // The implicitly measured characteristics object is edited through its own members,
            // which this view model does not observe. This command changes no state; it tells the
            // view to re-read every figure downstream of the quality-dependent factor.
            ImplicitlyMeasuredCharacteristicsCommand = new RelayCommand(
                (obj) =>
                {
                    // These five names run from the factor value to total hours. Any figure that
                    // comes to depend on the implicit characteristics has to be added here, or its
                    // display keeps the old value.
                    this.OnPropertyChanged("QualityDependentFactorValue");
                    this.OnPropertyChanged("DynamicTestPointsForAllFunctions");
                    this.OnPropertyChanged("TotalTestPoints");
                    this.OnPropertyChanged("PrimaryTestHours");
                    this.OnPropertyChanged("TotalTestHours");
                },
                (obj) => true);

            // Works like the implicit command above, but for the statically measured
            // characteristics held on the executor. It raises static test points and the totals
            // built on them, not the quality-dependent factor value.
            StaticallyMeasuredCharacteristicsCommand = new RelayCommand(
                (obj) =>
                {
                    // The quality-dependent factor and dynamic test points are left out here.
                    // Going by the notifications, the static characteristics feed only the static
                    // test point count and the totals above it.
                    this.OnPropertyChanged("StaticTestPoints");
                    this.OnPropertyChanged("TotalTestPoints");
                    this.OnPropertyChanged("PrimaryTestHours");
                    this.OnPropertyChanged("TotalTestHours");
                },
                (obj) => true);

            // Back moves one step down the fixed chain TPAResults, ManagementAllowance,
            // PrimaryTestHours, StaticallyMeasured, ImplicitlyMeasured, ExplicitlyMeasured,
            // TPAStart, FPAResults. Each move goes through the WizardSteps setter, so pages and
            // button states refresh.
            BackCommand = new RelayCommand(
                (obj) =>
                {
                    // Example: on PrimaryTestHours, Back sets
                    // StaticallyMeasuredQualityCharacteristics. The setter then shows that page
                    // and re-queries whether Back and Next may run.
                    switch (this.WizardSteps)
                    {
                        case View.Enumerations.WizardSteps.TPAStart:
                            this.WizardSteps = View.Enumerations.WizardSteps.FPAResults;
                            break;
                        case View.Enumerations.WizardSteps.ExplicitlyMeasuredQualityCharacteristics:
                            this.WizardSteps = View.Enumerations.WizardSteps.TPAStart;
                            break;
                        case View.Enumerations.WizardSteps.ImplicitlyMeasuredQualityCharacteristics:
                            this.WizardSteps = View.Enumerations.WizardSteps.ExplicitlyMeasuredQualityCharacteristics;
                            break;
                        case View.Enumerations.WizardSteps.StaticallyMeasuredQualityCharacteristics:
                            this.WizardSteps = View.Enumerations.WizardSteps.ImplicitlyMeasuredQualityCharacteristics;
                            break;
                        case View.Enumerations.WizardSteps.PrimaryTestHours:
                            this.WizardSteps = View.Enumerations.WizardSteps.StaticallyMeasuredQualityCharacteristics;
                            break;
                        case View.Enumerations.WizardSteps.ManagementAllowance:
                            this.WizardSteps = View.Enumerations.WizardSteps.PrimaryTestHours;
                            break;
                        case View.Enumerations.WizardSteps.TPAResults:
                            this.WizardSteps = View.Enumerations.WizardSteps.ManagementAllowance;
                            break;
                        default:
                            // Reached for FPAResults, which has no earlier step, or for any value
                            // not listed. The can-execute test below disables Back on FPAResults,
                            // so a bound button does not get here.
                            throw new InvalidOperationException(StringResources.InvalidBackCommandOperand);
                    }
                },
                (obj) =>
                {
                    // The can-execute test for Back. It is re-evaluated after each step change
                    // because the WizardSteps setter calls OnCanExecuteChanged.
                    if (this.WizardSteps == View.Enumerations.WizardSteps.FPAResults)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                });

            // Next is the mirror of Back over the same chain, moving from FPAResults towards
            // TPAResults. The two switches must be kept in step when a page is added or reordered,
            // or Back and Next stop being inverses.
            NextCommand = new RelayCommand(
                (obj) =>
                {
                    // Example: on ManagementAllowance, Next sets TPAResults. The setter then makes
                    // only the TPAResults page visible and disables Next through the can-execute
                    // test below.
                    switch (this.WizardSteps)
                    {
                        case View.Enumerations.WizardSteps.FPAResults:
                            this.WizardSteps = View.Enumerations.WizardSteps.TPAStart;
                            break;
                        case View.Enumerations.WizardSteps.TPAStart:
                            this.WizardSteps = View.Enumerations.WizardSteps.ExplicitlyMeasuredQualityCharacteristics;
                            break;
                        case View.Enumerations.WizardSteps.ExplicitlyMeasuredQualityCharacteristics:
                            this.WizardSteps = View.Enumerations.WizardSteps.ImplicitlyMeasuredQualityCharacteristics;
                            break;
                        case View.Enumerations.WizardSteps.ImplicitlyMeasuredQualityCharacteristics:
                            this.WizardSteps = View.Enumerations.WizardSteps.StaticallyMeasuredQualityCharacteristics;
                            break;
                        case View.Enumerations.WizardSteps.StaticallyMeasuredQualityCharacteristics:
                            this.WizardSteps = View.Enumerations.WizardSteps.PrimaryTestHours;
                            break;
                        case View.Enumerations.WizardSteps.PrimaryTestHours:
                            this.WizardSteps = View.Enumerations.WizardSteps.ManagementAllowance;
                            break;
                        case View.Enumerations.WizardSteps.ManagementAllowance:
                            this.WizardSteps = View.Enumerations.WizardSteps.TPAResults;
                            break;
                        default:
                            // Reached for TPAResults, the last step, or for any unlisted value.
                            // The can-execute test keeps a bound Next button from calling it on
                            // TPAResults.
                            throw new InvalidOperationException(StringResources.InvalidNextCommandOperand);
                    }
                },
                (obj) =>
                {
                    // Next is refused on the final step and allowed everywhere else. Back's test
                    // is the counterpart, refusing on the first step.
                    if (this.WizardSteps == View.Enumerations.WizardSteps.TPAResults)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                });

            // Like the details command, this reads the Cancel delegate at run time. An unassigned
            // delegate throws when the command runs.
            CancelCommand = new RelayCommand(
                (obj) =>
                {
                    Cancel(obj);
                },
                (obj) => true);

            // The function point analysis must run to completion before the TPAExecutor is built,
            // because its results are the TPAExecutor's only input. An exception from Execute ends
            // construction.
            this.fpaExecutor = new FPAExecutor(modelStore, log);
            this.fpaExecutor.Execute();

            // The same FPAResults object is later returned by the FPAResults property, so the
            // results page and the test point figures share one result set.
            this.tpaExecutor = new TPAExecutor(this.fpaExecutor.FPAResults);
            // This needs tpaExecutor to exist, which is why it comes last. Nearly every property
            // getter also reads through tpaExecutor.
            this.UpdateFunctionDependentFactors();
        }

        /// <summary>
        /// Delegate to show the FunctionDependentFactorWindow.
        /// </summary>
        public Action<Object> ShowFunctionDependentFactorWindow
        {
            // The view sets this before the details command is used. It receives the command
            // parameter as it arrives from the binding.
            get;
            set;
        }

        /// <summary>
        /// Delegate to cancel the wizard.
        /// </summary>
        public Action<Object> Cancel
        {
            // Called by CancelCommand with the command parameter. The view model does not close
            // anything itself.
            get;
            set;
        }

        /// <summary>
        /// Gets FunctionDependentFactorDetailsCommand.
        /// </summary>
        public RelayCommand FunctionDependentFactorDetailsCommand
        {
            // The command properties are assigned once in the constructor. The WizardSteps setter
            // calls BackCommand and NextCommand directly, so these two must not be null when the
            // step changes.
            get;
            set;
        }
        /// <summary>
        /// Gets ImplicitlyMeasuredCharacteristicsCommand.
        /// </summary>
        public RelayCommand ImplicitlyMeasuredCharacteristicsCommand
        {
            get;
            set;
        }
        /// <summary>
        /// Gets StaticallyMeasuredCharacteristicsCommand.
        /// </summary>
        public RelayCommand StaticallyMeasuredCharacteristicsCommand
        {
            get;
            set;
        }
        /// <summary>
        /// Gets BackCommand.
        /// </summary>
        public RelayCommand BackCommand
        {
            // If this is replaced from outside after construction, the WizardSteps setter
            // refreshes the new instance, because it reads the property each time.
            get;
            set;
        }
        /// <summary>
        /// Gets NextCommand.
        /// </summary>
        public RelayCommand NextCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets CancelCommand.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets TotalTestHours.
        /// </summary>
        public double TotalTestHours
        {
            get
            {
                // Recomputed by the executor on each read. The many setters that raise
                // TotalTestHours rely on this, since there is no stored total to update.
                return this.tpaExecutor.CountTotalNumberOfTestHours();
            }
        }

        /// <summary>
        /// Gets FPAResults.
        /// </summary>
        public FPAResults FPAResults
        {
            get
            {
                // The results produced by Execute in the constructor. The same instance was handed
                // to the TPAExecutor.
                return this.fpaExecutor.FPAResults;
            }
        }

        /// <summary>
        /// Gets and sets FunctionDependentFactors.
        /// </summary>
        public List<FunctionDependentFactor> FunctionDependentFactors
        {
            get
            {
                // Holds the list last taken from tpaExecutor. It is not rebuilt on its own;
                // UpdateFunctionDependentFactors refreshes it.
                return functionDependentFactors;
            }
            set
            {
                // The notification is raised even when the new value is the same list as before.
                this.functionDependentFactors = value;
                this.OnPropertyChanged("FunctionDependentFactors");
            }
        }

        /// <summary>
        /// Updates FunctionDependentFactors.
        /// </summary>
        public void UpdateFunctionDependentFactors()
        {
            // Going through null gives a bound list two distinct values in a row. It then rebuilds
            // its items even when the executor hands back the very same list instance, which a
            // single assignment of an equal reference would not make WPF redo.
            this.FunctionDependentFactors = null;
            // DynamicTestPointsForAllFunctions is not re-raised here, so a caller that changes the
            // factors must notify that figure and the totals itself.
            this.FunctionDependentFactors = this.tpaExecutor.FunctionDependentFactorList;
        }

        #region QualityDependentFactor ViewModel
        /// <summary>
        /// Gets and sets Suitability.
        /// </summary>
        public QualityCharacteristicImportance Suitability
        {
            get
            {
                // Read straight from the model, with no copy kept here. A change made to
                // QualityDependentFactor through another reference shows on the next read but
                // raises no notification.
                return this.tpaExecutor.QualityDependentFactor.SuitabilityImportance;
            }
            set
            {
                // The model is written before any notification. Listeners re-read the getters when
                // notified and must see the new value.
                this.tpaExecutor.QualityDependentFactor.SuitabilityImportance = value;
                // After the value come its five radio flags, so exactly one button shows checked.
                // Then the computed chain follows: factor value, dynamic test points, total test
                // points, primary hours and total hours.
                this.OnPropertyChanged("Suitability");
                this.OnPropertyChanged("IsSuitabilityTotallyUnimportant");
                this.OnPropertyChanged("IsSuitabilityRelativelyUnimportant");
                this.OnPropertyChanged("IsSuitabilityNormallyImportant");
                this.OnPropertyChanged("IsSuitabilityVeryImportant");
                this.OnPropertyChanged("IsSuitabilityExtremelyImportant");
                this.OnPropertyChanged("QualityDependentFactorValue");
                this.OnPropertyChanged("DynamicTestPointsForAllFunctions");
                this.OnPropertyChanged("TotalTestPoints");
                this.OnPropertyChanged("PrimaryTestHours");
                this.OnPropertyChanged("TotalTestHours");
            }
        }

        /// <summary>
        /// Gets and sets IsSuitabilityTotallyUnimportant.
        /// </summary>
        public bool IsSuitabilityTotallyUnimportant
        {
            get
            {
                // For any of the five named importance values, exactly one of the five
                // IsSuitability flags is true.
                return this.Suitability == QualityCharacteristicImportance.TotallyUnimportant;
            }
            // Writing true selects TotallyUnimportant. Writing false, as the button of the old
            // choice does when another is picked, keeps the current choice. Every Is... property
            // in this class follows this rule.
            set
            {
                // Example: with Suitability at NormallyImportant, writing true sets
                // TotallyUnimportant. The Suitability setter re-raises all five flags, and
                // IsSuitabilityNormallyImportant then reads false.
                this.Suitability = value ? QualityCharacteristicImportance.TotallyUnimportant : this.Suitability;
            }
        }

        /// <summary>
        /// Gets and sets IsSuitabilityRelativelyUnimportant.
        /// </summary>
        public bool IsSuitabilityRelativelyUnimportant
        {
            get
            {
                return this.Suitability == QualityCharacteristicImportance.RelativelyUnimportant;
            }
            set
            {
                this.Suitability = value ? QualityCharacteristicImportance.RelativelyUnimportant : this.Suitability;
            }
        }

        /// <summary>
        /// Gets and sets IsSuitabilityNormallyImportant.
        /// </summary>
        public bool IsSuitabilityNormallyImportant
        {
            get
            {
                return this.Suitability == QualityCharacteristicImportance.NormallyImportant;
            }
            set
            {
                this.Suitability = value ? QualityCharacteristicImportance.NormallyImportant : this.Suitability;
            }
        }

        /// <summary>
        /// Gets and sets IsSuitabilityVeryImportant.
        /// </summary>
        public bool IsSuitabilityVeryImportant
        {
            get
            {
                return this.Suitability == QualityCharacteristicImportance.VeryImportant;
            }
            set
            {
                this.Suitability = value ? QualityCharacteristicImportance.VeryImportant : this.Suitability;
            }
        }

        /// <summary>
        /// Gets and sets IsSuitabilityExtremelyImportant.
        /// </summary>
        public bool IsSuitabilityExtremelyImportant
        {
            get
            {
                return this.Suitability == QualityCharacteristicImportance.ExtremelyImportant;
            }
            set
            {
                this.Suitability = value ? QualityCharacteristicImportance.ExtremelyImportant : this.Suitability;
            }
        }

        /// <summary>
        /// Gets and sets Security.
        /// </summary>
        public QualityCharacteristicImportance Security
        {
            get
            {
                // Same pass-through pattern as Suitability, backed by SecurityImportance on the
                // shared quality-dependent factor.
                return this.tpaExecutor.QualityDependentFactor.SecurityImportance;
            }
            set
            {
                // The model value is written before notifying, for the same reason as in
                // Suitability. The notification list mirrors Suitability's, with the Security
                // flags.
                this.tpaExecutor.QualityDependentFactor.SecurityImportance = value;
                this.OnPropertyChanged("Security");
                this.OnPropertyChanged("IsSecurityTotallyUnimportant");
                this.OnPropertyChanged("IsSecurityRelativelyUnimportant");
                this.OnPropertyChanged("IsSecurityNormallyImportant");
                this.OnPropertyChanged("IsSecurityVeryImportant");
                this.OnPropertyChanged("IsSecurityExtremelyImportant");
                this.OnPropertyChanged("QualityDependentFactorValue");
                this.OnPropertyChanged("DynamicTestPointsForAllFunctions");
                this.OnPropertyChanged("TotalTestPoints");
                this.OnPropertyChanged("PrimaryTestHours");
                this.OnPropertyChanged("TotalTestHours");
            }
        }

        /// <summary>
        /// Gets and sets IsSecurityTotallyUnimportant.
        /// </summary>
        public bool IsSecurityTotallyUnimportant
        {
            get
            {
                // True only while Security holds TotallyUnimportant; the other four Security flags
                // are then false.
                return this.Security == QualityCharacteristicImportance.TotallyUnimportant;
            }
            set
            {
                // Routes through the Security setter, so the model write and all notifications
                // happen in one place.
                this.Security = value ? QualityCharacteristicImportance.TotallyUnimportant : this.Security;
            }
        }

        /// <summary>
        /// Gets and sets IsSecurityRelativelyUnimportant.
        /// </summary>
        public bool IsSecurityRelativelyUnimportant
        {
            get
            {
                return this.Security == QualityCharacteristicImportance.RelativelyUnimportant;
            }
            set
            {
                this.Security = value ? QualityCharacteristicImportance.RelativelyUnimportant : this.Security;
            }
        }

        /// <summary>
        /// Gets and sets IsSecurityNormallyImportant.
        /// </summary>
        public bool IsSecurityNormallyImportant
        {
            get
            {
                return this.Security == QualityCharacteristicImportance.NormallyImportant;
            }
            set
            {
                this.Security = value ? QualityCharacteristicImportance.NormallyImportant : this.Security;
            }
        }

        /// <summary>
        /// Gets and sets IsSecurityVeryImportant.
        /// </summary>
        public bool IsSecurityVeryImportant
        {
            get
            {
                return this.Security == QualityCharacteristicImportance.VeryImportant;
            }
            set
            {
                this.Security = value ? QualityCharacteristicImportance.VeryImportant : this.Security;
            }
        }

        /// <summary>
        /// Gets and sets IsSecurityExtremelyImportant.
        /// </summary>
        public bool IsSecurityExtremelyImportant
        {
            get
            {
                return this.Security == QualityCharacteristicImportance.ExtremelyImportant;
            }
            set
            {
                this.Security = value ? QualityCharacteristicImportance.ExtremelyImportant : this.Security;
            }
        }

        /// <summary>
        /// Gets and sets Usability.
        /// </summary>
        public QualityCharacteristicImportance Usability
        {
            get
            {
                // Backed by UsabilityImportance. All four quality characteristics feed the same
                // computed figures, which is why their setters raise identical downstream names.
                return this.tpaExecutor.QualityDependentFactor.UsabilityImportance;
            }
            set
            {
                // Written before notifying so that re-read getters see the new value.
                this.tpaExecutor.QualityDependentFactor.UsabilityImportance = value;
                this.OnPropertyChanged("Usability");
                this.OnPropertyChanged("IsUsabilityTotallyUnimportant");
                this.OnPropertyChanged("IsUsabilityRelativelyUnimportant");
                this.OnPropertyChanged("IsUsabilityNormallyImportant");
                this.OnPropertyChanged("IsUsabilityVeryImportant");
                this.OnPropertyChanged("IsUsabilityExtremelyImportant");
                this.OnPropertyChanged("QualityDependentFactorValue");
                this.OnPropertyChanged("DynamicTestPointsForAllFunctions");
                this.OnPropertyChanged("TotalTestPoints");
                this.OnPropertyChanged("PrimaryTestHours");
                this.OnPropertyChanged("TotalTestHours");
            }
        }

        /// <summary>
        /// Gets and sets IsUsabilityTotallyUnimportant.
        /// </summary>
        public bool IsUsabilityTotallyUnimportant
        {
            get
            {
                // Compares against the current Usability, read fresh from the model each time.
                return this.Usability == QualityCharacteristicImportance.TotallyUnimportant;
            }
            set
            {
                // Goes through the Usability setter rather than the model directly, so the flags
                // and totals are refreshed.
                this.Usability = value ? QualityCharacteristicImportance.TotallyUnimportant : this.Usability;
            }
        }

        /// <summary>
        /// Gets and sets IsUsabilityRelativelyUnimportant.
        /// </summary>
        public bool IsUsabilityRelativelyUnimportant
        {
            get
            {
                return this.Usability == QualityCharacteristicImportance.RelativelyUnimportant;
            }
            set
            {
                this.Usability = value ? QualityCharacteristicImportance.RelativelyUnimportant : this.Usability;
            }
        }

        /// <summary>
        /// Gets and sets IsUsabilityNormallyImportant.
        /// </summary>
        public bool IsUsabilityNormallyImportant
        {
            get
            {
                return this.Usability == QualityCharacteristicImportance.NormallyImportant;
            }
            set
            {
                this.Usability = value ? QualityCharacteristicImportance.NormallyImportant : this.Usability;
            }
        }

        /// <summary>
        /// Gets and sets IsUsabilityVeryImportant.
        /// </summary>
        public bool IsUsabilityVeryImportant
        {
            get
            {
                return this.Usability == QualityCharacteristicImportance.VeryImportant;
            }
            set
            {
                this.Usability = value ? QualityCharacteristicImportance.VeryImportant : this.Usability;
            }
        }

        /// <summary>
        /// Gets and sets IsUsabilityExtremelyImportant.
        /// </summary>
        public bool IsUsabilityExtremelyImportant
        {
            get
            {
                return this.Usability == QualityCharacteristicImportance.ExtremelyImportant;
            }
            set
            {
                this.Usability = value ? QualityCharacteristicImportance.ExtremelyImportant : this.Usability;
            }
        }

        /// <summary>
        /// Gets and sets Efficiency.
        /// </summary>
        public QualityCharacteristicImportance Efficiency
        {
            get
            {
                // Backed by EfficiencyImportance, the last of the four characteristics on the
                // quality-dependent factor.
                return this.tpaExecutor.QualityDependentFactor.EfficiencyImportance;
            }
            set
            {
                // A new importance characteristic added to the factor needs its own property here
                // with the same notification list, or the totals will not refresh when it changes.
                this.tpaExecutor.QualityDependentFactor.EfficiencyImportance = value;
                this.OnPropertyChanged("Efficiency");
                this.OnPropertyChanged("IsEfficiencyTotallyUnimportant");
                this.OnPropertyChanged("IsEfficiencyRelativelyUnimportant");
                this.OnPropertyChanged("IsEfficiencyNormallyImportant");
                this.OnPropertyChanged("IsEfficiencyVeryImportant");
                this.OnPropertyChanged("IsEfficiencyExtremelyImportant");
                this.OnPropertyChanged("QualityDependentFactorValue");
                this.OnPropertyChanged("DynamicTestPointsForAllFunctions");
                this.OnPropertyChanged("TotalTestPoints");
                this.OnPropertyChanged("PrimaryTestHours");
                this.OnPropertyChanged("TotalTestHours");
            }
        }

        /// <summary>
        /// Gets and sets IsEfficiencyTotallyUnimportant.
        /// </summary>
        public bool IsEfficiencyTotallyUnimportant
        {
            get
            {
                // One of five mutually exclusive flags for Efficiency, each comparing against a
                // single enum value.
                return this.Efficiency == QualityCharacteristicImportance.TotallyUnimportant;
            }
            set
            {
                // Routed through the Efficiency setter like the other flags.
                this.Efficiency = value ? QualityCharacteristicImportance.TotallyUnimportant : this.Efficiency;
            }
        }

        /// <summary>
        /// Gets and sets IsEfficiencyRelativelyUnimportant.
        /// </summary>
        public bool IsEfficiencyRelativelyUnimportant
        {
            get
            {
                return this.Efficiency == QualityCharacteristicImportance.RelativelyUnimportant;
            }
            set
            {
                this.Efficiency = value ? QualityCharacteristicImportance.RelativelyUnimportant : this.Efficiency;
            }
        }

        /// <summary>
        /// Gets and sets IsEfficiencyNormallyImportant.
        /// </summary>
        public bool IsEfficiencyNormallyImportant
        {
            get
            {
                return this.Efficiency == QualityCharacteristicImportance.NormallyImportant;
            }
            set
            {
                this.Efficiency = value ? QualityCharacteristicImportance.NormallyImportant : this.Efficiency;
            }
        }

        /// <summary>
        /// Gets and sets IsEfficiencyVeryImportant.
        /// </summary>
        public bool IsEfficiencyVeryImportant
        {
            get
            {
                return this.Efficiency == QualityCharacteristicImportance.VeryImportant;
            }
            set
            {
                this.Efficiency = value ? QualityCharacteristicImportance.VeryImportant : this.Efficiency;
            }
        }

        /// <summary>
        /// Gets and sets IsEfficiencyExtremelyImportant.
        /// </summary>
        public bool IsEfficiencyExtremelyImportant
        {
            get
            {
                return this.Efficiency == QualityCharacteristicImportance.ExtremelyImportant;
            }
            set
            {
                this.Efficiency = value ? QualityCharacteristicImportance.ExtremelyImportant : this.Efficiency;
            }
        }

        /// <summary>
        /// Gets the QualityDependentFactor.
        /// </summary>
        public QualityDependentFactor QualityDependentFactor
        {
            get
            {
                // Exposes the live factor object, not a copy. Edits made through it bypass the
                // setters above, so bound figures stay stale until something raises their names.
                return this.tpaExecutor.QualityDependentFactor;
            }
        }

        /// <summary>
        /// Gets the QualityDependentFactorValue.
        /// </summary>
        public double QualityDependentFactorValue
        {
            get
            {
                // Recomputed from the factor's current settings on each read. It is the first
                // figure raised by every quality characteristic setter.
                return this.tpaExecutor.QualityDependentFactor.CountFactorValue();
            }
        }
        #endregion

        #region ExplicitlyMeasuredCharateristics ViewModel
        
        /// <summary>
        /// Gets the StaticTestPoints.
        /// </summary>
        public int StaticTestPoints
        {
            get
            {
                // An integer count recomputed by the executor on each read, unlike the
                // double-valued figures elsewhere. StaticallyMeasuredCharacteristicsCommand is
                // what re-raises it.
                return this.tpaExecutor.CountStaticTestPoints();
            }
        }

        /// <summary>
        /// Gets the ImplicitlyMeasuredCharacteristics.
        /// </summary>
        public ISO9126Subcharacteristics ImplicitlyMeasuredCharacteristics
        {
            get
            {
                // Returns the object the view edits directly. Changes to it raise nothing here,
                // which is why ImplicitlyMeasuredCharacteristicsCommand exists.
                return this.tpaExecutor.QualityDependentFactor.ImplicitlyMeasuredCharacteristics;
            }
        }
        /// <summary>
        /// Gets the StaticallyMeasuredCharacteristics.
        /// </summary>
        public ISO9126Subcharacteristics StaticallyMeasuredCharacteristics
        {
            get
            {
                // This object is held on the executor itself, not on the quality-dependent factor.
                // Its changes reach the view through StaticallyMeasuredCharacteristicsCommand.
                return this.tpaExecutor.StaticallyMeasuredCharacteristics;
            }
        }

        #endregion

        /// <summary>
        /// Gets and sets ProductivityFactor.
        /// </summary>
        public string ProductivityFactor
        {
            get
            {
                // The current UI culture is used for both formatting and parsing. The text shown
                // and the text accepted then use the same decimal separator.
                CultureInfo cultureInfo = CultureInfo.CurrentUICulture;

                // Example: a factor of 1.5 reads as "1,5" under a culture whose decimal separator
                // is a comma, and as "1.5" under en-US.
                return this.tpaExecutor.ProductivityFactor.ToString(cultureInfo);
            }

            set
            {
                CultureInfo cultureInfo = CultureInfo.CurrentUICulture;

                // double.Parse with a format provider accepts group separators. So under en-US the
                // text "1,5" parses as 15, not 1.5. Text that does not parse throws before the
                // assignment, leaving the factor and the view unchanged.
                this.tpaExecutor.ProductivityFactor = double.Parse(value, cultureInfo);
                // Only the hours are re-raised. The productivity factor does not feed the
                // quality-dependent or environmental factor values or the test point counts.
                this.OnPropertyChanged("ProductivityFactor");
                this.OnPropertyChanged("PrimaryTestHours");
                this.OnPropertyChanged("TotalTestHours");
            }
        }

        #region EnvironmentFactor ViewModel
        /// <summary>
        /// Gets the EnvironmentalFactorValue.
        /// </summary>
        public double EnvironmentalFactorValue
        {
            get
            {
                // Recomputed on each read from the environmental factor's settings. Each
                // environmental setter below raises it before the hours that depend on it.
                return this.tpaExecutor.EnvironmentalFactor.CountFactorValue();
            }
        }
        #endregion

        #region PrimaryTestHours ViewModel
        /// <summary>
        /// Gets the PrimaryTestHours.
        /// </summary>
        public double PrimaryTestHours
        {
            get
            {
                // Recomputed by the executor on each read. Its inputs, going by the setters that
                // raise it, are the quality and environmental choices, the productivity factor and
                // the measured characteristics.
                return this.tpaExecutor.CountPrimaryTestHours();
            }
        }
        #endregion

        #region ManagementAllowance ViewModel
        /// <summary>
        /// Gets and sets TestTools.
        /// </summary>
        public TestTools TestTools
        {
            get
            {
                // The environmental choices in this region are read and written on the executor's
                // EnvironmentalFactor. TeamSize and ManagementTools sit on the executor itself.
                return this.tpaExecutor.EnvironmentalFactor.TestTools;
            }
            set
            {
                // The model is written before notifying. The list then runs from the three radio
                // flags to the environmental factor value and on to primary and total hours.
                this.tpaExecutor.EnvironmentalFactor.TestTools = value;
                this.OnPropertyChanged("TestTools");
                this.OnPropertyChanged("IsTestToolsQueryLanguageAndRecordAndPlayback");
                this.OnPropertyChanged("IsTestToolsQueryLanguage");
                this.OnPropertyChanged("IsTestToolsNone");
                this.OnPropertyChanged("EnvironmentalFactorValue");
                this.OnPropertyChanged("PrimaryTestHours");
                this.OnPropertyChanged("TotalTestHours");
            }
        }

        /// <summary>
        /// Gets and sets IsTestToolsQueryLanguageAndRecordAndPlayback.
        /// </summary>
        public bool IsTestToolsQueryLanguageAndRecordAndPlayback
        {
            get
            {
                // With three TestTools flags, exactly one is true for any of the three named
                // values.
                return this.TestTools == TestTools.QueryLanguageAndRecordAndPlayback;
            }
            set
            {
                // Routed through the TestTools setter so the factor value and hours refresh as
                // well.
                this.TestTools = value ? TestTools.QueryLanguageAndRecordAndPlayback : this.TestTools;
            }
        }

        /// <summary>
        /// Gets and sets IsTestToolsQueryLanguage.
        /// </summary>
        public bool IsTestToolsQueryLanguage
        {
            get
            {
                return this.TestTools == TestTools.QueryLanguage;
            }
            set
            {
                this.TestTools = value ? TestTools.QueryLanguage : this.TestTools;
            }
        }

        /// <summary>
        /// Gets and sets IsTestToolsNone.
        /// </summary>
        public bool IsTestToolsNone
        {
            get
            {
                return this.TestTools == TestTools.None;
            }
            set
            {
                this.TestTools = value ? TestTools.None : this.TestTools;
            }
        }

        /// <summary>
        /// Gets and sets DevelopmentTesting.
        /// </summary>
        public DevelopmentTesting DevelopmentTesting
        {
            get
            {
                // Pass-through to DevelopmentTesting on the environmental factor, with the same
                // three-flag pattern as TestTools.
                return this.tpaExecutor.EnvironmentalFactor.DevelopmentTesting;
            }
            set
            {
                // Written before notifying. The downstream names match those of the other
                // environmental setters.
                this.tpaExecutor.EnvironmentalFactor.DevelopmentTesting = value;
                this.OnPropertyChanged("DevelopmentTesting");
                this.OnPropertyChanged("IsDevelopmentTestingTestingPlanWithTestCasesAndResults");
                this.OnPropertyChanged("IsDevelopmentTestingTestingPlan");
                this.OnPropertyChanged("IsDevelopmentTestingNone");
                this.OnPropertyChanged("EnvironmentalFactorValue");
                this.OnPropertyChanged("PrimaryTestHours");
                this.OnPropertyChanged("TotalTestHours");
            }
        }

        /// <summary>
        /// Gets and sets IsDevelopmentTestingTestingPlanWithTestCasesAndResults.
        /// </summary>
        public bool IsDevelopmentTestingTestingPlanWithTestCasesAndResults
        {
            get
            {
                // True only while the choice is TestingPlanWithTestCasesAndResults.
                return this.DevelopmentTesting == DevelopmentTesting.TestingPlanWithTestCasesAndResults;
            }
            set
            {
                // Goes through the DevelopmentTesting setter so all flags and hours are re-raised.
                this.DevelopmentTesting = value ? DevelopmentTesting.TestingPlanWithTestCasesAndResults : this.DevelopmentTesting;
            }
        }

        /// <summary>
        /// Gets and sets IsDevelopmentTestingTestingPlan.
        /// </summary>
        public bool IsDevelopmentTestingTestingPlan
        {
            get
            {
                return this.DevelopmentTesting == DevelopmentTesting.TestingPlan;
            }
            set
            {
                this.DevelopmentTesting = value ? DevelopmentTesting.TestingPlan : this.DevelopmentTesting;
            }
        }

        /// <summary>
        /// Gets and sets IsDevelopmentTestingNone.
        /// </summary>
        public bool IsDevelopmentTestingNone
        {
            get
            {
                return this.DevelopmentTesting == DevelopmentTesting.None;
            }
            set
            {
                this.DevelopmentTesting = value ? DevelopmentTesting.None : this.DevelopmentTesting;
            }
        }

        /// <summary>
        /// Gets and sets TestBasis.
        /// </summary>
        public TestBasis TestBasis
        {
            get
            {
                // Pass-through to TestBasis on the environmental factor.
                return this.tpaExecutor.EnvironmentalFactor.TestBasis;
            }
            set
            {
                // Same write-then-notify order and downstream list as the other environmental
                // choices.
                this.tpaExecutor.EnvironmentalFactor.TestBasis = value;
                this.OnPropertyChanged("TestBasis");
                this.OnPropertyChanged("IsTestBasisStandardsAndInspections");
                this.OnPropertyChanged("IsTestBasisStandards");
                this.OnPropertyChanged("IsTestBasisNone");
                this.OnPropertyChanged("EnvironmentalFactorValue");
                this.OnPropertyChanged("PrimaryTestHours");
                this.OnPropertyChanged("TotalTestHours");
            }
        }

        /// <summary>
        /// Gets and sets IsTestBasisStandardsAndInspections.
        /// </summary>
        public bool IsTestBasisStandardsAndInspections
        {
            get
            {
                return this.TestBasis == TestBasis.StandardsAndInspections;
            }
            set
            {
                // Routed through the TestBasis setter.
                this.TestBasis = value ? TestBasis.StandardsAndInspections : this.TestBasis;
            }
        }

        /// <summary>
        /// Gets and sets IsTestBasisStandards.
        /// </summary>
        public bool IsTestBasisStandards
        {
            get
            {
                return this.TestBasis == TestBasis.Standards;
            }
            set
            {
                this.TestBasis = value ? TestBasis.Standards : this.TestBasis;
            }
        }

        /// <summary>
        /// Gets and sets IsTestBasisNone.
        /// </summary>
        public bool IsTestBasisNone
        {
            get
            {
                return this.TestBasis == TestBasis.None;
            }
            set
            {
                this.TestBasis = value ? TestBasis.None : this.TestBasis;
            }
        }

        /// <summary>
        /// Gets and sets DevelopmentEnvironment.
        /// </summary>
        public DevelopmentEnvironment DevelopmentEnvironment
        {
            get
            {
                // Pass-through to DevelopmentEnvironment on the environmental factor, with three
                // flags named after its enum values.
                return this.tpaExecutor.EnvironmentalFactor.DevelopmentEnvironment;
            }
            set
            {
                // Written before notifying. The environmental factor value, primary hours and
                // total hours are re-raised.
                this.tpaExecutor.EnvironmentalFactor.DevelopmentEnvironment = value;
                this.OnPropertyChanged("DevelopmentEnvironment");
                this.OnPropertyChanged("IsDevelopmentEnvironmentUsed4GLWithDBMS");
                this.OnPropertyChanged("IsDevelopmentEnvironmentUsed4GLWith3GL");
                this.OnPropertyChanged("IsDevelopmentEnvironmentUsed3GL");
                this.OnPropertyChanged("EnvironmentalFactorValue");
                this.OnPropertyChanged("PrimaryTestHours");
                this.OnPropertyChanged("TotalTestHours");
            }
        }

        /// <summary>
        /// Gets and sets IsDevelopmentEnvironmentUsed4GLWithDBMS.
        /// </summary>
        public bool IsDevelopmentEnvironmentUsed4GLWithDBMS
        {
            get
            {
                return this.DevelopmentEnvironment == DevelopmentEnvironment.Used4GLWithDBMS;
            }
            set
            {
                // Routed through the DevelopmentEnvironment setter so the other two flags uncheck.
                this.DevelopmentEnvironment = value ? DevelopmentEnvironment.Used4GLWithDBMS : this.DevelopmentEnvironment;
            }
        }

        /// <summary>
        /// Gets and sets IsDevelopmentEnvironmentUsed4GLWith3GL.
        /// </summary>
        public bool IsDevelopmentEnvironmentUsed4GLWith3GL
        {
            get
            {
                return this.DevelopmentEnvironment == DevelopmentEnvironment.Used4GLWith3GL;
            }
            set
            {
                this.DevelopmentEnvironment = value ? DevelopmentEnvironment.Used4GLWith3GL : this.DevelopmentEnvironment;
            }
        }

        /// <summary>
        /// Gets and sets IsDevelopmentEnvironmentUsed3GL.
        /// </summary>
        public bool IsDevelopmentEnvironmentUsed3GL
        {
            get
            {
                return this.DevelopmentEnvironment == DevelopmentEnvironment.Used3GL;
            }
            set
            {
                this.DevelopmentEnvironment = value ? DevelopmentEnvironment.Used3GL : this.DevelopmentEnvironment;
            }
        }

        /// <summary>
        /// Gets and sets TestEnvironment.
        /// </summary>
        public TestEnvironment TestEnvironment
        {
            get
            {
                // Pass-through to TestEnvironment on the environmental factor.
                return this.tpaExecutor.EnvironmentalFactor.TestEnvironment;
            }
            set
            {
                // Same notification chain as the other environmental choices.
                this.tpaExecutor.EnvironmentalFactor.TestEnvironment = value;
                this.OnPropertyChanged("TestEnvironment");
                this.OnPropertyChanged("IsTestEnvironmentOldKnown");
                this.OnPropertyChanged("IsTestEnvironmentNewSimilar");
                this.OnPropertyChanged("IsTestEnvironmentNewUnknown");
                this.OnPropertyChanged("EnvironmentalFactorValue");
                this.OnPropertyChanged("PrimaryTestHours");
                this.OnPropertyChanged("TotalTestHours");
            }
        }

        /// <summary>
        /// Gets and sets IsTestEnvironmentOldKnown.
        /// </summary>
        public bool IsTestEnvironmentOldKnown
        {

            // The three TestEnvironment flags compare against OldKnown, NewSimilar and NewUnknown
            // in turn; exactly one holds for any of those values.
            get
            {
                return this.TestEnvironment == TestEnvironment.OldKnown;
            }
            set
            {
                this.TestEnvironment = value ? TestEnvironment.OldKnown : this.TestEnvironment;
            }
        }

        /// <summary>
        /// Gets and sets IsTestEnvironmentNewSimilar.
        /// </summary>
        public bool IsTestEnvironmentNewSimilar
        {
            get
            {
                return this.TestEnvironment == TestEnvironment.NewSimilar;
            }
            set
            {
                this.TestEnvironment = value ? TestEnvironment.NewSimilar : this.TestEnvironment;
            }
        }

        /// <summary>
        /// Gets and sets IsTestEnvironmentNewUnknown.
        /// </summary>
        public bool IsTestEnvironmentNewUnknown
        {
            get
            {
                return this.TestEnvironment == TestEnvironment.NewUnknown;
            }
            set
            {
                this.TestEnvironment = value ? TestEnvironment.NewUnknown : this.TestEnvironment;
            }
        }

        /// <summary>
        /// Gets and sets Testware.
        /// </summary>
        public Testware Testware
        {
            get
            {
                // Pass-through to Testware, the last of the environmental choices.
                return this.tpaExecutor.EnvironmentalFactor.Testware;
            }
            set
            {
                // Written before notifying, with the same downstream names as the other
                // environmental setters.
                this.tpaExecutor.EnvironmentalFactor.Testware = value;
                this.OnPropertyChanged("Testware");
                this.OnPropertyChanged("IsTestwareDataSetAndTestCases");
                this.OnPropertyChanged("IsTestwareDataSet");
                this.OnPropertyChanged("IsTestwareNone");
                this.OnPropertyChanged("EnvironmentalFactorValue");
                this.OnPropertyChanged("PrimaryTestHours");
                this.OnPropertyChanged("TotalTestHours");
            }
        }

        /// <summary>
        /// Gets and sets IsTestwareDataSetAndTestCases.
        /// </summary>
        public bool IsTestwareDataSetAndTestCases
        {
            get
            {
                return this.Testware == Testware.DataSetAndTestCases;
            }
            set
            {
                // Routed through the Testware setter.
                this.Testware = value ? Testware.DataSetAndTestCases : this.Testware;
            }
        }

        /// <summary>
        /// Gets and sets IsTestwareDataSet.
        /// </summary>
        public bool IsTestwareDataSet
        {
            get
            {
                return this.Testware == Testware.DataSet;
            }
            set
            {
                this.Testware = value ? Testware.DataSet : this.Testware;
            }
        }

        /// <summary>
        /// Gets and sets IsTestwareNone.
        /// </summary>
        public bool IsTestwareNone
        {
            get
            {
                return this.Testware == Testware.None;
            }
            set
            {
                this.Testware = value ? Testware.None : this.Testware;
            }
        }

        /// <summary>
        /// Gets and sets TeamSize.
        /// </summary>
        public TeamSize TeamSize
        {
            get
            {
                // Stored on the executor itself, not on the environmental factor.
                return this.tpaExecutor.TeamSize;
            }
            set
            {
                // Only TotalTestHours is re-raised after the flags. Going by the notifications,
                // team size affects the total but not primary hours or the environmental factor
                // value. If that changes, the extra names must be added here.
                this.tpaExecutor.TeamSize = value;
                this.OnPropertyChanged("TeamSize");
                this.OnPropertyChanged("IsTeamSizeLessThan5");
                this.OnPropertyChanged("IsTeamSizeFrom5To10");
                this.OnPropertyChanged("IsTeamSizeMoreThan10");
                this.OnPropertyChanged("TotalTestHours");
            }
        }

        /// <summary>
        /// Gets and sets IsTeamSizeLessThan5.
        /// </summary>
        public bool IsTeamSizeLessThan5
        {
            get
            {
                return this.TeamSize == TeamSize.LessThan5;
            }
            set
            {
                // Routed through the TeamSize setter so the three team-size flags stay exclusive.
                this.TeamSize = value ? TeamSize.LessThan5 : this.TeamSize;
            }
        }

        /// <summary>
        /// Gets and sets IsTeamSizeFrom5To10.
        /// </summary>
        public bool IsTeamSizeFrom5To10
        {
            get
            {
                return this.TeamSize == TeamSize.From5To10;
            }
            set
            {
                this.TeamSize = value ? TeamSize.From5To10 : this.TeamSize;
            }
        }

        /// <summary>
        /// Gets and sets IsTeamSizeMoreThan10.
        /// </summary>
        public bool IsTeamSizeMoreThan10
        {
            get
            {
                return this.TeamSize == TeamSize.MoreThan10;
            }
            set
            {
                this.TeamSize = value ? TeamSize.MoreThan10 : this.TeamSize;
            }
        }

        /// <summary>
        /// Gets and sets ManagementTools.
        /// </summary>
        public PlanningAndControlTools ManagementTools
        {
            get
            {
                // Stored on the executor as a PlanningAndControlTools value, although the property
                // is named ManagementTools.
                return this.tpaExecutor.ManagementTools;
            }
            set
            {
                // Like TeamSize, this re-raises only TotalTestHours among the computed figures.
                this.tpaExecutor.ManagementTools = value;
                this.OnPropertyChanged("ManagementTools");
                this.OnPropertyChanged("IsManagementToolsTimeAndDefects");
                this.OnPropertyChanged("IsManagementToolsTimeOrDefects");
                this.OnPropertyChanged("IsManagementToolsNone");
                this.OnPropertyChanged("TotalTestHours");
            }
        }

        /// <summary>
        /// Gets and sets IsManagementToolsTimeAndDefects.
        /// </summary>
        public bool IsManagementToolsTimeAndDefects
        {
            get
            {
                return this.ManagementTools == PlanningAndControlTools.TimeAndDefects;
            }
            set
            {
                // Routed through the ManagementTools setter so the flags and total refresh
                // together.
                this.ManagementTools = value ? PlanningAndControlTools.TimeAndDefects : this.ManagementTools;
            }
        }

        /// <summary>
        /// Gets and sets IsManagementToolsTimeOrDefects.
        /// </summary>
        public bool IsManagementToolsTimeOrDefects
        {
            get
            {
                return this.ManagementTools == PlanningAndControlTools.TimeOrDefects;
            }
            set
            {
                this.ManagementTools = value ? PlanningAndControlTools.TimeOrDefects : this.ManagementTools;
            }
        }

        /// <summary>
        /// Gets and sets IsManagementToolsNone.
        /// </summary>
        public bool IsManagementToolsNone
        {
            get
            {
                return this.ManagementTools == PlanningAndControlTools.None;
            }
            set
            {
                this.ManagementTools = value ? PlanningAndControlTools.None : this.ManagementTools;
            }
        }
        #endregion

        #region ResultScreen

        /// <summary>
        /// Gets the DynamicTestPointsForAllFunctions.
        /// </summary>
        public double DynamicTestPointsForAllFunctions
        {
            get
            {
                // Starts at zero, so an empty function list yields 0.
                double totalDynamicTestPoints = 0;

                // FunctionDependentFactors must not be null when this is read, since foreach over
                // null throws. It is briefly null inside UpdateFunctionDependentFactors.
                foreach (FunctionDependentFactor functionDependentFactor in this.FunctionDependentFactors)
                {
                    // Each function's points are computed against the current quality-dependent
                    // factor. Example: functions yielding 10, 12.5 and 4 give 26.5. A change in
                    // any quality characteristic changes every term, which is why those setters
                    // raise this name.
                    totalDynamicTestPoints += 
                        functionDependentFactor.CountDynamicTestPoints(this.QualityDependentFactor);
                }

                // Recomputed from scratch on each read; nothing here stores the sum.
                return totalDynamicTestPoints;
            }
        }

        /// <summary>
        /// Gets the TotalTestPoints.
        /// </summary>
        public double TotalTestPoints
        {
            get
            {
                // Computed by the executor, not summed here from DynamicTestPointsForAllFunctions
                // and StaticTestPoints.
                return this.tpaExecutor.CountTotalNumberOfTestPoints();
            }
        }
        #endregion

        /// <summary>
        /// Gets and sets WizardSteps.
        /// </summary>
        public View.Enumerations.WizardSteps WizardSteps
        {
            get
            {
                // Starts at FPAResults from the field initialiser, without going through the
                // setter.
                return this.wizardSteps;
            }
            set
            {
                // Stored before the notifications, so the visibility getters read the new step.
                this.wizardSteps = value;
                this.OnPropertyChanged("WizardSteps");
                // All eight visibility names are raised, because the page being left must hide as
                // well as the new one show.
                this.OnPropertyChanged("WizardStepsFPAResultsVisibility");
                this.OnPropertyChanged("WizardStepsTPAStartVisibility");
                this.OnPropertyChanged("WizardStepsExplicitlyMeasuredQualityCharacteristicsVisibility");
                this.OnPropertyChanged("WizardStepsImplicitlyMeasuredQualityCharacteristicsVisibility");
                this.OnPropertyChanged("WizardStepsStaticallyMeasuredQualityCharacteristicsVisibility");
                this.OnPropertyChanged("WizardStepsPrimaryTestHoursVisibility");
                this.OnPropertyChanged("WizardStepsManagementAllowanceVisibility");
                this.OnPropertyChanged("WizardStepsTPAResultsVisibility");
                // Without these two calls, bound Back and Next buttons keep the enabled state from
                // the previous step. For example, Back would stay disabled after leaving
                // FPAResults.
                this.BackCommand.OnCanExecuteChanged();
                this.NextCommand.OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets the WizardSteps Visibility.
        /// </summary>
        public Visibility WizardStepsFPAResultsVisibility
        {
            get
            {
                // Example: on TPAStart this returns Hidden and WizardStepsTPAStartVisibility
                // returns Visible; exactly one of the eight step visibilities is Visible at a
                // time.
                if (this.WizardSteps == View.Enumerations.WizardSteps.FPAResults)
                {
                    return Visibility.Visible;
                }
                else
                {
                    // Hidden, not Collapsed, so a page out of view keeps its layout space.
                    return Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Gets the WizardSteps Visibility.
        /// </summary>
        public Visibility WizardStepsTPAStartVisibility
        {
            get
            {
                // Visible only on TPAStart, reached by Next from FPAResults or by Back from
                // ExplicitlyMeasuredQualityCharacteristics.
                if (this.WizardSteps == View.Enumerations.WizardSteps.TPAStart)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Gets the WizardSteps Visibility.
        /// </summary>
        public Visibility WizardStepsExplicitlyMeasuredQualityCharacteristicsVisibility
        {
            get
            {
                // Visible only on the explicitly measured characteristics page.
                if (this.WizardSteps == View.Enumerations.WizardSteps.ExplicitlyMeasuredQualityCharacteristics)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Gets the WizardSteps Visibility.
        /// </summary>
        public Visibility WizardStepsImplicitlyMeasuredQualityCharacteristicsVisibility
        {
            get
            {
                // Visible only on the implicitly measured characteristics page, where
                // ImplicitlyMeasuredCharacteristicsCommand refreshes the figures.
                if (this.WizardSteps == View.Enumerations.WizardSteps.ImplicitlyMeasuredQualityCharacteristics)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Gets the WizardSteps Visibility.
        /// </summary>
        public Visibility WizardStepsStaticallyMeasuredQualityCharacteristicsVisibility
        {
            get
            {
                // Visible only on the statically measured characteristics page.
                if (this.WizardSteps == View.Enumerations.WizardSteps.StaticallyMeasuredQualityCharacteristics)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Gets the WizardSteps Visibility.
        /// </summary>
        public Visibility WizardStepsPrimaryTestHoursVisibility
        {
            get
            {
                // Visible only on the primary test hours page.
                if (this.WizardSteps == View.Enumerations.WizardSteps.PrimaryTestHours)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Gets the WizardSteps Visibility.
        /// </summary>
        public Visibility WizardStepsManagementAllowanceVisibility
        {
            get
            {
                // Visible only on the management allowance page.
                if (this.WizardSteps == View.Enumerations.WizardSteps.ManagementAllowance)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Gets the WizardSteps Visibility.
        /// </summary>
        public Visibility WizardStepsTPAResultsVisibility
        {
            get
            {
                // Visible only on the last step, where Next is disabled.
                if (this.WizardSteps == View.Enumerations.WizardSteps.TPAResults)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Notifies listeners of the change of a property.
        /// </summary>
        /// <param name="property">The name of the changed property.</param>
        public void NotifyOfPropertyChange(string property)
        {
            // Public entry for code outside this class to raise a notification by name. The string
            // must match a property name exactly for a bound view to refresh it.
            this.OnPropertyChanged(property);
        }

        /// <summary>
        /// Gets log.
        /// </summary>
        public LogWriter Log
        {
            get
            {
                // The same LogWriter passed to the constructor and shared with the FPAExecutor.
                return this.log;
            }
        }
    }
}

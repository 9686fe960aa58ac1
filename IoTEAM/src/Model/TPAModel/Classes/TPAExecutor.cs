using IoTEAM.Model.FPAModel.Classes;
using IoTEAM.Model.FPAModel.Enumerations;
using IoTEAM.Model.TPAModel.Enumerations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IoTEAM.Model.TPAModel.Classes
{
    /// <summary>
    /// Trida, ktera provadi TPA analyzu
    /// </summary>
    public class TPAExecutor
    {
        /// <summary>
        /// Faktor produktivity
        /// </summary>
        public double ProductivityFactor
        {
            get
            {
                return productivityFactor;
            }
            set
            {
                productivityFactor = value;
            }
        }

        /// <summary>
        /// Velikost tymu
        /// </summary>
        public TeamSize TeamSize
        {
            get
            {
                return teamSize;
            }
            set
            {
                teamSize = value;
            }
        }

        /// <summary>
        /// Nastroje plnovani a kontroly
        /// </summary>
        public PlanningAndControlTools ManagementTools
        {
            get
            {
                return managementTools;
            }
            set
            {
                managementTools = value;
            }
        }

        /// <summary>
        /// Subcharakteristiky spadajici do ISO 9126, ktere byly implicitne zmereny
        /// </summary>
        public ISO9126Subcharacteristics StaticallyMeasuredCharacteristics
        {
            get
            {
                return staticallyMeasuredCharacteristics;
            }

            set
            {
                staticallyMeasuredCharacteristics = value;
            }
        }

        /// <summary>
        /// Seznam funkcnich faktoru
        /// </summary>
        public List<FunctionDependentFactor> FunctionDependentFactorList
        {
            get
            {
                return functionDependentFactorList;
            }

            set
            {
                functionDependentFactorList = value;
            }
        }

        /// <summary>
        /// Reference na environmentalni faktor
        /// </summary>
        public EnvironmentalFactor EnvironmentalFactor
        {
            get
            {
                return environmentalFactor;
            }
            set
            {
                environmentalFactor = value;
            }
        }

        /// <summary>
        /// Reference na kvalitativni faktor
        /// </summary>
        public QualityDependentFactor QualityDependentFactor
        {
            get
            {
                return qualityDependentFactor;
            }
            set
            {
                qualityDependentFactor = value;
            }
        }

        /// <summary>
        /// Nominalni hodnota pro implicitne zmerene charakteristiky
        /// </summary>
        private static int StaticSubcharacteristicValue
        {
            get
            {
                // Points added for each statically measured subcharacteristic.
                return 2 * 8;
            }
        }

        /// <summary>
        /// Maximalni hodnota zjistene pocty testu pomoci staticko charakteristik
        /// </summary>
        private static int StaticTestPointsMaxValue
        {
            get
            {
                // Cap on static test points, reached at six measured subcharacteristics (6 * 16 =
                // 96).
                return 12 * 8;
            }
        }

        /// <summary>
        /// Minimalni hodnota pro celkovy pocet funkcnich bodu
        /// </summary>
        private static int FPMinValue
        {
            get
            {
                // The function point total is raised to at least this value before static points
                // are scaled, so a small system still gets the full static points.
                return 500;
            }
        }

        /// <summary>
        /// Reference na faktor produktivity
        /// </summary>
        private double productivityFactor = 1.0;

        /// <summary>
        /// Velikost tymu
        /// </summary>
        TeamSize teamSize = TeamSize.From5To10;

        /// <summary>
        /// Nastroje plánování a kontroly
        /// </summary>
        PlanningAndControlTools managementTools = PlanningAndControlTools.TimeOrDefects;

        /// <summary>
        /// Subcharakteristiky spadajici do ISO 9126, ktere byly implicitne zmereny
        /// </summary>
        ISO9126Subcharacteristics staticallyMeasuredCharacteristics = new ISO9126Subcharacteristics();

        /// <summary>
        /// Environmentalni faktor
        /// </summary>
        private EnvironmentalFactor environmentalFactor = new EnvironmentalFactor();

        /// <summary>
        /// Kvalitativni faktor
        /// </summary>
        private QualityDependentFactor qualityDependentFactor = new QualityDependentFactor();

        /// <summary>
        /// Obsahuje funkcni faktory
        /// </summary>
        private List<FunctionDependentFactor> functionDependentFactorList;

        /// <summary>
        /// Reference na vysledky FPA analyzy
        /// </summary>
        private FPAResults fpaResults;

        /// <summary>
        /// Vytvori novou instanci tridy TPAExecutor
        /// </summary>
        /// 
        /// <param name="fpaResults">Vystup FPA analyzy</param>
        public TPAExecutor(FPAResults fpaResults)
        {
            this.fpaResults = fpaResults;
            // TFCount only sets the initial capacity. One factor is made per transactional
            // function, in the order of the FPA results, and each factor reads its function's FTRs
            // when constructed.
            FunctionDependentFactorList = new List<FunctionDependentFactor>(fpaResults.TFCount);
            foreach (TransactionalFunction tf in fpaResults.TransactionalFunctions)
            {
                FunctionDependentFactor factor = new FunctionDependentFactor(tf);
                FunctionDependentFactorList.Add(factor);
            }
        }

        /// <summary>
        /// Spocita celkovy pocet bodu staticko charakteristik
        /// </summary>
        /// 
        /// <returns>Vraci celkovy pocet bodu staticko charakteristik, nejvyse vsak nominalni maximalni hodnotu</returns>
        public int CountStaticTestPoints()
        {
            // Example: 4 measured subcharacteristics give 64. Seven would give 112 and are capped
            // to 96.
            return Math.Min(StaticSubcharacteristicValue * StaticallyMeasuredCharacteristics.CountMeasuredSubcharacteristics(), StaticTestPointsMaxValue);               
        }

        /// <summary>
        /// Spocita celkovy pocet testovacich bodu
        /// </summary>
        /// 
        /// <returns>Vraci celkovy pocet testovacich bodu</returns>
        public double CountTotalNumberOfTestPoints()
        {
            double FP = 0;
            double extendedTestPoints = 0;
            // The list must not be null. Reading ExtendedFPCount here fixes each factor's cached
            // value.
            foreach (FunctionDependentFactor factor in FunctionDependentFactorList)
            {
                FP += factor.ExtendedFPCount;
                extendedTestPoints += factor.CountDynamicTestPoints(QualityDependentFactor);
            }            
            // Static points are scaled by FP / 500, never below 1. Example: FP 300 with 64 static
            // points adds 64, and FP 1000 adds 128.
            double FPTemp = Math.Max(FP, FPMinValue);            
            return extendedTestPoints + (FPTemp * CountStaticTestPoints()) / FPMinValue;
        }

        /// <summary>
        /// Spocita celkovy pocet testovacich hodin
        /// </summary>
        /// 
        /// <returns>Vraci celkovy pocet testovacich hodin</returns>      
        public double CountTotalNumberOfTestHours()
        {
            // Team size and tool values act as percentages added to the primary hours. Example
            // with the defaults: 6 + 4 gives 1.10, so 200 primary hours become 220.
            return CountPrimaryTestHours() * (1 + 0.01 * (CountTeamSizeValue() + CountPlanningAndControlToolsValue()));
        }

        /// <summary>
        /// Spocita hodnotu pro velikost tymu
        /// </summary>
        /// 
        /// <returns>Vraci hodnotu pro velikost tymu</returns>
        private int CountTeamSizeValue()
        {
            switch (TeamSize)
            {
                case TeamSize.LessThan5: return 3;
                case TeamSize.From5To10: return 6;
                // The default covers the largest team size and any other enum value.
                default: return 12;
            }
        }

        /// <summary>
        /// Spocita hodnotu pro nastroje plnovani a kontroly
        /// </summary>
        /// 
        /// <returns>Vraci hodnotu pro nastroje plnovani a kontroly</returns>
        private int CountPlanningAndControlToolsValue()
        {
            switch (ManagementTools)
            {
                case PlanningAndControlTools.TimeAndDefects: return 2;
                case PlanningAndControlTools.TimeOrDefects: return 4;
                // The default covers the weakest tool support and any other enum value.
                default: return 8;
            }
        }
        
        /// <summary>
        /// Spocita primarni pocet testovacich hodin
        /// </summary>
        /// 
        /// <returns>Vraci primarni pocet testovacich hodin</returns>      
        public double CountPrimaryTestHours()
        {
            // Every call recomputes all test points. EnvironmentalFactor must not be null. With
            // the default productivity of 1.0, hours equal points times the environmental factor.
            return CountTotalNumberOfTestPoints() * ProductivityFactor * EnvironmentalFactor.CountFactorValue();
        }
    }
}

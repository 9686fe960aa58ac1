using IoTEAM.Model.TPAModel.Enumerations;

namespace IoTEAM.Model.TPAModel.Classes
{
    /// <summary>
    /// Trida, reprezentujici kvalitativni faktory
    /// </summary>
    public class QualityDependentFactor
    {
        /// <summary>
        /// Nastaveni vyznamnosti vhodnosti
        /// </summary>
        public QualityCharacteristicImportance SuitabilityImportance
        {
            get
            {
                return suitabilityImportance;
            }
            set
            {
                suitabilityImportance = value;
            }
        }

        /// <summary>
        /// Nastaveni vyznamnosti zabezpeceni
        /// </summary>
        public QualityCharacteristicImportance SecurityImportance
        {
            get
            {
                return securityImportance;
            }
            set
            {
                securityImportance = value;
            }
        }

        /// <summary>
        /// Nastaveni vyznamnosti pouzitelnosti
        /// </summary>
        public QualityCharacteristicImportance UsabilityImportance
        {
            get
            {
                return usabilityImportance;
            }
            set
            {
                usabilityImportance = value;
            }
        }
        
        /// <summary>
        /// Nastaveni vyznamnosti efektivity
        /// </summary>
        public QualityCharacteristicImportance EfficiencyImportance
        {
            get
            {
                return efficiencyImportance;
            }
            set
            {
                efficiencyImportance = value;
            }
        }

        /// <summary>
        /// Vrati vahu pro vhodnost
        /// </summary>
        private static double SuitabilityWeight 
        {
            get
            {
                // The four weights sum to 1.0 (0.75 + 0.05 + 0.10 + 0.10). Rating every
                // characteristic NormallyImportant therefore gives 1.0 before the implicit part.
                return 0.75;
            }
        }

        /// <summary>
        /// Vrati vahu pro zabezpeceni
        /// </summary>
        private static double SecurityWeight
        {
            get
            {
                return 0.05;
            }
        }

        /// <summary>
        /// Vrati vahu pro pouzitelnost
        /// </summary>
        private static double UsabilityWeight
        {
            get
            {
                return 0.10;
            }
        }

        /// <summary>
        /// Vrati vahu pro efektivitu
        /// </summary>
        private static double EfficiencyWeight
        {
            get
            {
                return 0.10;
            }
        }

        /// <summary>
        /// Vrati subcharakteristiky spadajici ISO 9126, ktere nebyly vyznamne zmereny
        /// </summary>
        public ISO9126Subcharacteristics ImplicitlyMeasuredCharacteristics
        {
            // Must not be null when CountFactorValue runs, because its count is read there. The
            // same instance may be held elsewhere, and changes to it are seen by every holder.
            get
            {
                return implicitlyMeasuredCharacteristics;
            }
            set
            {
                implicitlyMeasuredCharacteristics = value;
            }
        }

        /// <summary>
        /// Vrati nominalni hodnotu pro vyslovne merenou charakteristiku
        /// </summary>
        private static int ExplicitNominalValue
        {
            get
            {
                // Equals the NormallyImportant value, which normalises the weighted sum to 1.0 at
                // normal importance.
                return 4;
            }
        }

        /// <summary>
        /// Vrati hodnotu pro implicitne merenou charakteristiku
        /// </summary>
        private static double ImplicitValue
        {
            get
            {
                // Added once per implicitly measured subcharacteristic, so the 25 flags can add at
                // most 0.5.
                return 0.02;
            }
        }

        /// <summary>
        /// Provadi vypocet kvalitativniho faktoru
        /// </summary>
        /// 
        /// <returns>Vraci vypocitany kvalitativni faktor</returns>
        public double CountFactorValue()
        {            
            // Example: suitability VeryImportant and the rest normal give (5*0.75 + 4*0.05 +
            // 4*0.10 + 4*0.10) / 4 = 1.1875, and three implicit flags raise this to 1.2475. All
            // TotallyUnimportant with no flags gives 0, which zeroes every dynamic test point.
            return (GetExplicitlyMeasuredCharacteristicImportanceValue(SuitabilityImportance) * SuitabilityWeight
                + GetExplicitlyMeasuredCharacteristicImportanceValue(SecurityImportance) * SecurityWeight
                + GetExplicitlyMeasuredCharacteristicImportanceValue(UsabilityImportance) * UsabilityWeight
                + GetExplicitlyMeasuredCharacteristicImportanceValue(EfficiencyImportance) * EfficiencyWeight) / ExplicitNominalValue
                + ImplicitlyMeasuredCharacteristics.CountMeasuredSubcharacteristics() * ImplicitValue;
        }

        /// <summary>
        /// Vrati hodnotu vyznamnosti pro danou kvalitativni charakteristiku
        /// </summary>
        /// <param name="importance">Hodnota vyznamnosti, podle ktere se vraci prislusna hodnota bodu</param>
        /// 
        /// <returns>Vraci hodnotu vyznamnosti pro danou kvalitativni charakteristiku</returns>
        private int GetExplicitlyMeasuredCharacteristicImportanceValue(QualityCharacteristicImportance importance)
        {
            switch (importance)
            {
                case QualityCharacteristicImportance.TotallyUnimportant: return 0;
                case QualityCharacteristicImportance.RelativelyUnimportant: return 3;
                case QualityCharacteristicImportance.NormallyImportant: return 4;
                case QualityCharacteristicImportance.VeryImportant: return 5;
                // The default covers the highest importance and any other enum value.
                default: return 6;
            }
        }

        /// <summary>
        /// Obsahuje hodnotu pro vyznamnost vhodnosti
        /// </summary>
        QualityCharacteristicImportance suitabilityImportance = QualityCharacteristicImportance.NormallyImportant;

        /// <summary>
        /// Obsahuje hodnotu pro vyznamnost zabezpeceni
        /// </summary>
        QualityCharacteristicImportance securityImportance = QualityCharacteristicImportance.NormallyImportant;

        /// <summary>
        /// Obsahuje hodnotu pro vyznamnost pouzitelnosti
        /// </summary>
        QualityCharacteristicImportance usabilityImportance = QualityCharacteristicImportance.NormallyImportant;

        /// <summary>
        /// Obsahuje hodnotu pro vyznamnost efektivity
        /// </summary>
        QualityCharacteristicImportance efficiencyImportance = QualityCharacteristicImportance.NormallyImportant;

        /// <summary>
        /// Obsahuje subcharakteristiky spadajici ISO 9126, ktere nebyly vyznamne zmereny
        /// </summary>
        ISO9126Subcharacteristics implicitlyMeasuredCharacteristics = new ISO9126Subcharacteristics();
    }
}

namespace IoTEAM.Model.TPAModel.Classes
{
    /// <summary>
    /// Reprezentuje subcharakteristiky systemu podle ISO 9126
    /// </summary>
    public class ISO9126Subcharacteristics
    {
        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Suitability
        {
            // Suitability, accuracy, interoperability and security are the functionality
            // subcharacteristics of ISO 9126. Every flag defaults to false.
            get
            {
                return suitability;
            }
            // Setting true marks the subcharacteristic as measured. The setter has no side
            // effects, and the count is taken fresh on each call to
            // CountMeasuredSubcharacteristics.
            set
            {
                suitability = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Accuracy
        {
            // Each flag carries the same weight in the count; none is worth more than another.
            get
            {
                return accuracy;
            }
            set
            {
                accuracy = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Interoperability
        {
            get
            {
                return interoperability;
            }
            set
            {
                interoperability = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Security
        {
            get
            {
                return security;
            }
            set
            {
                security = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Maturity
        {
            // Maturity, fault tolerance and recoverability are the reliability subcharacteristics.
            get
            {
                return maturity;
            }
            set
            {
                maturity = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool FaultTolerance
        {
            get
            {
                return faultTolerance;
            }
            set
            {
                faultTolerance = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Recoverability
        {
            get
            {
                return recoverability;
            }
            set
            {
                recoverability = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Understandability
        {
            // Understandability, learnability, operability and attractiveness form the usability
            // group. Attractiveness is declared last but is counted with this group.
            get
            {
                return understandability;
            }
            set
            {
                understandability = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Learnability
        {
            get
            {
                return learnability;
            }
            set
            {
                learnability = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Operability
        {
            get
            {
                return operability;
            }
            set
            {
                operability = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool TimeBehaviour
        {
            // Time behaviour and resource utilisation form the efficiency group.
            get
            {
                return timeBehaviour;
            }
            set
            {
                timeBehaviour = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool ResourceUtilisation
        {
            get
            {
                return resourceUtilisation;
            }
            set
            {
                resourceUtilisation = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Analysability
        {
            // Analysability, changeability, stability and testability form the maintainability
            // group.
            get
            {
                return analysability;
            }
            set
            {
                analysability = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Changeability
        {
            get
            {
                return changeability;
            }
            set
            {
                changeability = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Stability
        {
            get
            {
                return stability;
            }
            set
            {
                stability = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Testability
        {
            get
            {
                return testability;
            }
            set
            {
                testability = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Adaptability
        {
            // Adaptability, installability, co-existence and replaceability form the portability
            // group.
            get
            {
                return adaptability;
            }
            set
            {
                adaptability = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Installability
        {
            get
            {
                return installability;
            }
            set
            {
                installability = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool CoExistence
        {
            get
            {
                return coExistence;
            }
            set
            {
                coExistence = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Replaceability
        {
            get
            {
                return replaceability;
            }
            set
            {
                replaceability = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Effectiveness
        {
            // Effectiveness, productivity, safety and satisfaction are the quality-in-use
            // characteristics of ISO 9126. They are counted the same way as the others.
            get
            {
                return effectiveness;
            }
            set
            {
                effectiveness = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Productivity
        {
            get
            {
                return productivity;
            }
            set
            {
                productivity = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Safety
        {
            get
            {
                return safety;
            }
            set
            {
                safety = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Satisfaction
        {
            get
            {
                return satisfaction;
            }
            set
            {
                satisfaction = value;
            }
        }

        /// <summary>
        /// Atribut urcujici, zda byla mierena subcharakteristika
        /// </summary>
        public bool Attractiveness
        {
            get
            {
                return attractiveness;
            }
            set
            {
                attractiveness = value;
            }
        }

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool suitability = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool accuracy = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool interoperability = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool security = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool maturity = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool faultTolerance = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool recoverability = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool understandability = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool learnability = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool operability = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool timeBehaviour = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool resourceUtilisation = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool analysability = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool changeability = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool stability = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool testability = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool adaptability = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool installability = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool coExistence = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool replaceability = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool effectiveness = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool productivity = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool safety = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool satisfaction = false;

        // Obsahuje informaci, zda byla mierena subcharakteristika
        private bool attractiveness = false;

        /// <summary>
        /// Spocita pocet zmerenych subcharakteristik
        /// </summary>
        /// 
        /// <returns>Vraci celkovy pocet zmerenych subcharakteristik</returns>
        public int CountMeasuredSubcharacteristics()
        {
            // Each of the 25 flags adds at most one, so the result always lies between 0 and 25.
            // The order of the checks does not affect the result.
            int count = 0;
            if (Suitability)
            {
                count++;
            }
            if (Accuracy)
            {
                count++;
            }
            if (Interoperability)
            {
                count++;
            }
            if (Security)
            {
                count++;
            }
            if (Maturity)
            {
                count++;
            }
            if (FaultTolerance)
            {
                count++;
            }
            if (Recoverability)
            {
                count++;
            }
            if (Understandability)
            {
                count++;
            }
            if (Learnability)
            {
                count++;
            }
            if (Operability)
            {
                count++;
            }
            // Attractiveness is checked here, between operability and time behaviour, rather than
            // in declaration order. Moving the check does not change the sum.
            if (Attractiveness)
            {
                count++;
            }
            if (TimeBehaviour)
            {
                count++;
            }
            if (ResourceUtilisation)
            {
                count++;
            }
            if (Analysability)
            {
                count++;
            }
            if (Changeability)
            {
                count++;
            }
            if (Stability)
            {
                count++;
            }
            if (Testability)
            {
                count++;
            }
            if (Adaptability)
            {
                count++;
            }
            if (Installability)
            {
                count++;
            }
            if (CoExistence)
            {
                count++;
            }
            if (Replaceability)
            {
                count++;
            }
            if (Effectiveness)
            {
                count++;
            }
            if (Productivity)
            {
                count++;
            }
            if (Safety)
            {
                count++;
            }
            if (Satisfaction)
            {
                count++;
            }
            // Callers scale this count. The quality factor adds 0.02 per flag. Static test points
            // add 16 per flag up to a cap of 96, so more than six flags there add no further
            // static points.
            return count;
        }
    }
}

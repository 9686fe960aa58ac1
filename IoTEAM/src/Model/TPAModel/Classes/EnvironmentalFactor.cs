/*
 * Computes one environmental factor for a test project from six subfactors, each chosen as an
 * enumeration value through a settable property. CountFactorValue maps each setting to an integer
 * score through its own private switch method, adds the six scores and divides by the fixed total
 * 21. Every field starts at a default, so the factor can be computed without setting anything.
 * Nothing is cached: changing a property only changes the next result.
 */
using IoTEAM.Model.TPAModel.Enumerations;

namespace IoTEAM.Model.TPAModel.Classes {
    /// <summary>
    /// Factor test project environment (target enviroment).
    /// </summary>
    public class EnvironmentalFactor
    {
        /// <summary>
        /// Test tools.
        /// </summary>
        public TestTools TestTools
        {
            get { return testTools; }
            set { testTools = value; }
        }
        /// <summary>
        /// Default QueryLanguage scores 2; the six defaults score 2+4+6+4+1+4=21 in all, so a new
        /// instance yields exactly 1.0.
        /// </summary>
        private TestTools testTools = Enumerations.TestTools.QueryLanguage;

        /// <summary>
        /// Development and testing.
        /// </summary>
        public DevelopmentTesting DevelopmentTesting
        {
            get { return developmentTesting; }
            set { developmentTesting = value; }
        }
        private DevelopmentTesting developmentTesting = Enumerations.DevelopmentTesting.TestingPlan;

        /// <summary>
        /// Test basis.
        /// </summary>
        public TestBasis TestBasis
        {
            get { return testBasis; }
            set { testBasis = value; }
        }
        private TestBasis testBasis = Enumerations.TestBasis.Standards;

        /// <summary>
        /// Development environment.
        /// </summary>
        public DevelopmentEnvironment DevelopmentEnvironment
        {
            get { return developmentEnvironment; }
            set { developmentEnvironment = value; }
        }
        private DevelopmentEnvironment developmentEnvironment = Enumerations.DevelopmentEnvironment.Used4GLWith3GL;

        /// <summary>
        /// Test environment.
        /// </summary>
        public TestEnvironment TestEnvironment
        {
            get { return testEnvironment; }
            set { testEnvironment = value; }
        }
        private TestEnvironment testEnvironment = Enumerations.TestEnvironment.OldKnown;
        
        /// <summary>
        /// Testware.
        /// </summary>
        public Testware Testware
        {
            get { return testware; }
            set { testware = value; }
        }
        private Testware testware = Enumerations.Testware.None;

        /// <summary>
        /// Divisor for CountFactorValue; it equals the sum of the six default scores, not the sum
        /// of the highest scores, which is 40.
        /// </summary>
        private static int SumOfNominalValues
        {
            get { return 21; }
        }

        /// <summary>
        /// Counts factor value as the sum of the subfactor values divided by the sum of their nominal values.
        /// </summary>
        /// <returns>Environmental factor value</returns>
        public double CountFactorValue()
        {
            // The sum ranges from 10, when every subfactor gets its lowest score, to 40, when
            // every subfactor gets its highest.
            int sum = GetTestToolsValue() + GetDevelopmentTestingValue() + GetTestBasisValue() + 
                GetDevelopmentEnvironmentValue() + GetTestEnvironmentValue() + GetTestwareValue();

            // The cast avoids integer division; all-highest settings give 40/21 ≈ 1.905 and
            // all-lowest give 10/21 ≈ 0.476.
            return ((double)sum) / SumOfNominalValues;
        }

        private int GetDevelopmentEnvironmentValue()
        {
            // Starts at the highest score, so any enumeration value not matched below scores 8;
            // the possible scores are 2, 4 or 8.
            int value = 8;

            switch (DevelopmentEnvironment)
            {
                case Enumerations.DevelopmentEnvironment.Used4GLWithDBMS:
                    value = 2;
                    break;
                case Enumerations.DevelopmentEnvironment.Used4GLWith3GL:
                    value = 4;
                    break;
                default:
                    break;
            }

            return value;
        }

        private int GetDevelopmentTestingValue()
        {
            // Same pattern as the development environment: 2, 4, or 8 for anything unmatched.
            int value = 8;

            switch (DevelopmentTesting)
            {
                case Enumerations.DevelopmentTesting.TestingPlanWithTestCasesAndResults:
                    value = 2;
                    break;
                case Enumerations.DevelopmentTesting.TestingPlan:
                    value = 4;
                    break;
                default:
                    break;
            }

            return value;
        }

        private int GetTestBasisValue()
        {
            // Scores 3, 6 or 12, the widest range of the six, so the test basis moves the factor
            // most; unmatched values get 12.
            int value = 12;

            switch (TestBasis)
            {
                case Enumerations.TestBasis.StandardsAndInspections:
                    value = 3;
                    break;
                case Enumerations.TestBasis.Standards:
                    value = 6;
                    break;
                default:
                    break;
            }

            return value;
        }

        private int GetTestEnvironmentValue()
        {
            // Scores 1, 2 or 4, with 4 for any unmatched value.
            int value = 4;

            switch (TestEnvironment)
            {
                case Enumerations.TestEnvironment.OldKnown:
                    value = 1;
                    break;
                case Enumerations.TestEnvironment.NewSimilar:
                    value = 2;
                    break;
                default:
                    break;
            }

            return value;
        }

        private int GetTestToolsValue()
        {
            // Scores 1, 2 or 4, with 4 for any unmatched value.
            int value = 4;

            switch (TestTools)
            {
                case Enumerations.TestTools.QueryLanguageAndRecordAndPlayback:
                    value = 1;
                    break;
                case Enumerations.TestTools.QueryLanguage:
                    value = 2;
                    break;
                default:
                    break;
            }

            return value;
        }

        private int GetTestwareValue()
        {
            // Scores 1, 2 or 4; the default None is not matched, so it scores 4.
            int value = 4;

            switch (Testware)
            {
                case Enumerations.Testware.DataSetAndTestCases:
                    value = 1;
                    break;
                case Enumerations.Testware.DataSet:
                    value = 2;
                    break;
                default:
                    break;
            }

            return value;
        }
    }
}

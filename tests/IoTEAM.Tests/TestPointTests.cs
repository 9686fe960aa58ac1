/*
 * Checks the wizard's test point analysis steps on the Ordering diagram. Each test sets one or
 * more answers, by property or by reflection. It then compares the quality factor, the dynamic and
 * static test points, the environmental factor and the primary and total test hours with figures
 * traced from the 9 dynamic test points. It also checks the change notifications in order. Answers
 * are radio flags grouped by question, so the raised names start with the question and its flags,
 * followed by the recomputed figures.
 */
using IoTEAM.Model.TPAModel.Classes;
using IoTEAM.ViewModel;
using Microsoft.VisualStudio.Uml.Interactions;
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Xunit;

namespace IoTEAM.Tests
{
    /// <summary>
    /// The test point analysis of the Ordering diagram: one EI of 10 extended function points
    /// whose factor is 0.9, so 9 dynamic test points with the default quality.
    /// </summary>
    public class TestPointTests
    {
        /// <summary>
        /// The figures a quality change raises, in this order, after the characteristic and its
        /// flags.
        /// </summary>
        private static readonly string[] QualityFigures = { "QualityDependentFactorValue", "DynamicTestPointsForAllFunctions", "TotalTestPoints", "PrimaryTestHours", "TotalTestHours" };

        private static void Write(MainViewModel wizard, string property, object value)
        {
            typeof(MainViewModel).GetProperty(property).SetValue(wizard, value);
        }

        private static int Flag(ISO9126Subcharacteristics characteristics, int count)
        {
            // Sets the first count bool properties in the order reflection returns them. It
            // returns count as asked, even when fewer properties exist.
            foreach (PropertyInfo flag in typeof(ISO9126Subcharacteristics).GetProperties().Take(count))
            {
                flag.SetValue(characteristics, true);
            }
            return count;
        }

        [Fact]
        public void TheExplicitQualityCharacteristicsGiveTheQualityFactorAndTheDynamicTestPoints()
        {
            MainViewModel wizard = Model.Ordering().Analyse();
            var raised = Model.Raised(wizard);

            wizard.IsSuitabilityVeryImportant = true;

            Assert.True(wizard.IsSuitabilityVeryImportant);
            Assert.False(wizard.IsSuitabilityNormallyImportant);
            // With the others at normal, very important suitability gives 1.1875, so the dynamic
            // points become 9 × 1.1875 = 10.6875.
            Assert.Equal(1.1875, wizard.QualityDependentFactorValue, 6);
            Assert.Equal(9 * 1.1875, wizard.DynamicTestPointsForAllFunctions, 6);
            Assert.Equal(new[] { "Suitability", "IsSuitabilityTotallyUnimportant", "IsSuitabilityRelativelyUnimportant", "IsSuitabilityNormallyImportant",
                "IsSuitabilityVeryImportant", "IsSuitabilityExtremelyImportant" }.Concat(QualityFigures), raised);

            // Clearing the normal flag, already false, does not undo the very important choice.
            wizard.IsSuitabilityNormallyImportant = false;

            Assert.True(wizard.IsSuitabilityVeryImportant);
        }

        [Theory]
        [InlineData("IsSuitabilityTotallyUnimportant", 0.25)]
        [InlineData("IsSuitabilityRelativelyUnimportant", 0.8125)]
        [InlineData("IsSuitabilityExtremelyImportant", 1.375)]
        [InlineData("IsSecurityTotallyUnimportant", 0.95)]
        [InlineData("IsSecurityExtremelyImportant", 1.025)]
        [InlineData("IsUsabilityRelativelyUnimportant", 0.975)]
        [InlineData("IsUsabilityVeryImportant", 1.025)]
        [InlineData("IsEfficiencyTotallyUnimportant", 0.9)]
        [InlineData("IsEfficiencyExtremelyImportant", 1.05)]
        public void EachImportanceIsWeightedByItsCharacteristic(string option, double qualityFactor)
        {
            MainViewModel wizard = Model.Ordering().Analyse();
            // The characteristic is the one whose name follows Is in the option, such as Security
            // for IsSecurityExtremelyImportant.
            string characteristic = new[] { "Suitability", "Security", "Usability", "Efficiency" }.Single(c => option.StartsWith("Is" + c));
            var raised = Model.Raised(wizard);

            Write(wizard, option, true);

            // The figures imply that each characteristic adds its share at normal importance,
            // moved in steps of a quarter of that share. Suitability's share is 0.75, since
            // totally unimportant leaves 0.25, and relatively unimportant, very important and
            // extremely important give 0.8125, 1.1875 and 1.375. Security's share is 0.05, and
            // usability's and efficiency's are 0.1 each.
            Assert.Equal(qualityFactor, wizard.QualityDependentFactorValue, 6);
            // No static test points are set, so the total is 9 times the factor.
            Assert.Equal(9 * qualityFactor, wizard.TotalTestPoints, 6);
            Assert.Equal(QualityFigures, raised.Skip(6));
            Assert.Equal(characteristic, raised[0]);
        }

        [Fact]
        public void EachImplicitlyMeasuredCharacteristicAddsToTheQualityFactor()
        {
            MainViewModel wizard = Model.Ordering().Analyse();
            var raised = Model.Raised(wizard);

            int flags = Flag(wizard.ImplicitlyMeasuredCharacteristics, 25);
            wizard.ImplicitlyMeasuredCharacteristicsCommand.Execute(null);

            Assert.Equal(25, flags);
            // The 25 flags add 0.02 each, so 1 + 25 × 0.02 = 1.5, and the 9 dynamic points become
            // 13.5; no static test points result.
            Assert.Equal(1.5, wizard.QualityDependentFactorValue, 6);
            Assert.Equal(13.5, wizard.DynamicTestPointsForAllFunctions, 6);
            Assert.Equal(0, wizard.StaticTestPoints);
            Assert.Equal(QualityFigures, raised);
        }

        [Theory]
        [InlineData(1, 16, 25)]
        [InlineData(6, 96, 105)]
        [InlineData(25, 96, 105)]
        public void EachStaticallyMeasuredCharacteristicAddsStaticTestPointsUpToTheCap(int flags, int staticTestPoints, double totalTestPoints)
        {
            MainViewModel wizard = Model.Ordering().Analyse();
            var raised = Model.Raised(wizard);

            Flag(wizard.StaticallyMeasuredCharacteristics, flags);
            // One flag gives 16 static points and six give 96, which is also the cap, so 25 flags
            // give 96 too. The total adds them to the 9 dynamic points, and the quality factor
            // stays 1.
            wizard.StaticallyMeasuredCharacteristicsCommand.Execute(null);

            Assert.Equal(staticTestPoints, wizard.StaticTestPoints);
            Assert.Equal(totalTestPoints, wizard.TotalTestPoints, 6);
            Assert.Equal(1, wizard.QualityDependentFactorValue, 6);
            Assert.Equal(new[] { "StaticTestPoints", "TotalTestPoints", "PrimaryTestHours", "TotalTestHours" }, raised);
        }

        [Fact]
        public void StaticTestPointsGrowWithFunctionPointsAbove500()
        {
            Model model = Model.Ordering();
            Lifeline user = model.Interaction.Messages[0].SourceLifeline;
            Lifeline order = model.Interaction.Messages[0].TargetLifeline;
            // Fifty asynchronous calls of 16 parameters each add 11 extended function points
            // apiece to the 10 of save, 560 in all.
            for (int i = 0; i < 50; i++)
            {
                model.Interaction.AddCall(user, order, Model.Op("set" + i, Model.Names(16)), MessageSort.AsynchCall);
            }
            MainViewModel wizard = model.Analyse();

            Flag(wizard.StaticallyMeasuredCharacteristics, 1);

            Assert.Equal(10 + 50 * 11, wizard.FunctionDependentFactors.Sum(f => f.ExtendedFPCount));
            // Above 500 function points, one static flag gives 16 × 560 / 500 = 17.92 points
            // instead of 16.
            Assert.Equal(560.0 * 16 / 500, wizard.TotalTestPoints - wizard.DynamicTestPointsForAllFunctions, 6);
        }

        [Fact]
        public void TheProductivityFactorIsReadInTheUiCultureAndBadTextIsRefused()
        {
            MainViewModel wizard = Model.Ordering().Analyse();
            CultureInfo culture = CultureInfo.CurrentUICulture;
            // The UI culture is switched to German so that 1,5 means 1.5. It is restored in
            // finally so that later tests keep their culture.
            CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
            try
            {
                var raised = Model.Raised(wizard);
                wizard.ProductivityFactor = "1,5";

                Assert.Equal("1,5", wizard.ProductivityFactor);
                // 9 test points × 1.5 give 13.5 primary hours, since the environmental factor is 1
                // by default.
                Assert.Equal(13.5, wizard.PrimaryTestHours, 6);
                Assert.Equal(new[] { "ProductivityFactor", "PrimaryTestHours", "TotalTestHours" }, raised);

                // Empty and unparsable text throws FormatException and null throws
                // ArgumentNullException. In each case the value stays 1,5 and nothing more is
                // raised.
                Assert.Throws<FormatException>(() => wizard.ProductivityFactor = "");
                Assert.Throws<FormatException>(() => wizard.ProductivityFactor = "fast");
                Assert.Throws<ArgumentNullException>(() => wizard.ProductivityFactor = null);
                Assert.Equal("1,5", wizard.ProductivityFactor);
                Assert.Equal(3, raised.Count);
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
            }
        }

        [Theory]
        [InlineData("IsTestToolsQueryLanguageAndRecordAndPlayback", 20, "TestTools")]
        [InlineData("IsTestToolsNone", 23, "TestTools")]
        [InlineData("IsDevelopmentTestingTestingPlanWithTestCasesAndResults", 19, "DevelopmentTesting")]
        [InlineData("IsDevelopmentTestingNone", 25, "DevelopmentTesting")]
        [InlineData("IsTestBasisStandardsAndInspections", 18, "TestBasis")]
        [InlineData("IsTestBasisNone", 27, "TestBasis")]
        [InlineData("IsDevelopmentEnvironmentUsed4GLWithDBMS", 19, "DevelopmentEnvironment")]
        [InlineData("IsDevelopmentEnvironmentUsed3GL", 25, "DevelopmentEnvironment")]
        [InlineData("IsTestEnvironmentNewSimilar", 22, "TestEnvironment")]
        [InlineData("IsTestEnvironmentNewUnknown", 24, "TestEnvironment")]
        [InlineData("IsTestwareDataSetAndTestCases", 18, "Testware")]
        [InlineData("IsTestwareDataSet", 19, "Testware")]
        public void EachEnvironmentalAnswerChangesTheEnvironmentalFactorAndThePrimaryHours(string option, int sum, string question)
        {
            MainViewModel wizard = Model.Ordering().Analyse();
            var raised = Model.Raised(wizard);

            Write(wizard, option, true);

            Assert.True((bool)typeof(MainViewModel).GetProperty(option).GetValue(wizard));
            // The default answers sum to 21, so the factor is the new sum over 21.
            // IsTestBasisNone, for example, gives 27 / 21 and 9 × 27 / 21 ≈ 11.57 primary hours.
            Assert.Equal(sum / 21.0, wizard.EnvironmentalFactorValue, 6);
            Assert.Equal(9 * sum / 21.0, wizard.PrimaryTestHours, 6);
            Assert.Equal(question, raised[0]);
            // After the question and its three flags come the factor and both hour figures.
            Assert.Equal(new[] { "EnvironmentalFactorValue", "PrimaryTestHours", "TotalTestHours" }, raised.Skip(4));
        }

        [Theory]
        [InlineData("IsTeamSizeLessThan5", 1.07, "TeamSize")]
        [InlineData("IsTeamSizeFrom5To10", 1.10, "TeamSize")]
        [InlineData("IsTeamSizeMoreThan10", 1.16, "TeamSize")]
        [InlineData("IsManagementToolsTimeAndDefects", 1.08, "ManagementTools")]
        [InlineData("IsManagementToolsNone", 1.14, "ManagementTools")]
        public void TeamSizeAndToolsGiveTheTotalTestHours(string option, double allowance, string question)
        {
            MainViewModel wizard = Model.Ordering().Analyse();
            var raised = Model.Raised(wizard);

            Write(wizard, option, true);

            Assert.True((bool)typeof(MainViewModel).GetProperty(option).GetValue(wizard));
            // The total hours are the 9 primary hours with the allowance applied, for example 9 ×
            // 1.16 = 10.44 with more than ten testers.
            Assert.Equal(9 * allowance, wizard.TotalTestHours, 6);
            Assert.Equal(question, raised[0]);
            Assert.All(raised.Skip(1).Take(3), name => Assert.StartsWith("Is" + question, name));
            Assert.Equal(new[] { "TotalTestHours" }, raised.Skip(4));
        }

        [Fact]
        public void TheResultsStepSumsDynamicAndStaticTestPointsIntoHours()
        {
            MainViewModel wizard = Model.Ordering().Analyse();

            // Two static flags give 32 points and IsTestBasisNone sets the environmental sum to
            // 27. The productivity factor is written in the UI culture so that it parses in any
            // culture.
            Flag(wizard.StaticallyMeasuredCharacteristics, 2);
            wizard.IsTestBasisNone = true;
            wizard.ProductivityFactor = (2.0).ToString(CultureInfo.CurrentUICulture);
            wizard.IsTeamSizeMoreThan10 = true;
            // The figures are read after stepping to the last page, as the user would.
            while (wizard.NextCommand.CanExecute(null))
            {
                wizard.NextCommand.Execute(null);
            }

            Assert.Equal(9, wizard.DynamicTestPointsForAllFunctions, 6);
            Assert.Equal(32, wizard.StaticTestPoints);
            Assert.Equal(41, wizard.TotalTestPoints, 6);
            // 41 test points × productivity 2 × 27 / 21 ≈ 105.43 primary hours, and × 1.16 ≈
            // 122.30 total hours.
            Assert.Equal(41 * 2 * 27 / 21.0, wizard.PrimaryTestHours, 6);
            Assert.Equal(41 * 2 * 27 / 21.0 * 1.16, wizard.TotalTestHours, 6);
        }
    }
}

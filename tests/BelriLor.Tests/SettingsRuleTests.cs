/*
 * Tests the behaviour of the settings classes that files and form bindings rely on. Regression
 * settings must clone deeply, so editing a copy leaves the original as it was. The three input
 * classes must parse the POA count and raise change notices only when the value really changes.
 * MCMC settings must ignore non-positive values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using BelriLor;
using Xunit;

namespace BelriLor.Tests
{
    /// <summary>
    /// The rules that the settings files and form bindings rest on.
    /// </summary>
    public class SettingsRuleTests
    {
        [Fact]
        public void RegressionCloneIsADeepCopy()
        {
            // Each nested group is changed on the copy; the original must keep its defaults, so a
            // shallow copy would fail here.
            AnalysisData.RegressionData original = new AnalysisData().Regression;
            AnalysisData.RegressionData copy = original.Clone();
            copy.Parameters.Tolerance = 0.5;
            copy.ParametersMcmc.MaxIterations = 99;
            copy.LinearDependence.SvdTolerance = 0.25;

            Assert.Equal(1e-6, original.Parameters.Tolerance);
            Assert.Equal(25, original.ParametersMcmc.MaxIterations);
            Assert.Equal(1e-6, original.LinearDependence.SvdTolerance);
            // Fields that were not changed keep their defaults on the copy too.
            Assert.Equal(1e-4, copy.ParametersMcmc.Tolerance);
        }

        public static IEnumerable<object[]> InputClasses()
        {
            yield return new object[] { new AnalysisData.InputData() };
            yield return new object[] { new PredictionData.InputData() };
            yield return new object[] { new ValidationData.InputData() };
        }

        [Theory]
        [MemberData(nameof(InputClasses))]
        public void PoaIndicatorsConvertsAndNotifiesOnRealChange(INotifyPropertyChanged input)
        {
            // The three input classes share no type with PoaIndicators that is visible here, so
            // dynamic reaches the property by name.
            dynamic data = input;
            int notices = 0;
            input.PropertyChanged += (sender, e) => { if (e.PropertyName == "PoaIndicators") notices++; };

            data.PoaIndicators = "12";
            // Assigning the same value again raises no second notice.
            data.PoaIndicators = "12";
            Assert.Equal("12", (string)data.PoaIndicators);
            Assert.Equal(1, notices);

            // A rejected value leaves both the stored count and the notice count as they were.
            Assert.Throws<FormatException>(() => { data.PoaIndicators = "twelve"; });
            Assert.Equal("12", (string)data.PoaIndicators);

            // An empty string is accepted as a real change and raises the second notice.
            data.PoaIndicators = "";
            Assert.Equal("", (string)data.PoaIndicators);
            Assert.Equal(2, notices);
        }

        [Fact]
        public void McmcIgnoresNonPositiveValuesAndNotifiesOncePerChange()
        {
            McmcData mcmc = new McmcData();
            List<string> notices = new List<string>();
            mcmc.PropertyChanged += (sender, e) => notices.Add(e.PropertyName);

            // Zero and negative values are dropped without notice, leaving the defaults 1, 500 and
            // 1000.
            mcmc.Temperature = 0;
            mcmc.BurnIn = -5;
            mcmc.Samples = 0;
            Assert.Equal(new[] { 1, 500, 1000 }, new[] { mcmc.Temperature, mcmc.BurnIn, mcmc.Samples });
            Assert.Empty(notices);

            mcmc.Temperature = 2;
            mcmc.Temperature = 2;
            mcmc.BurnIn = 100;
            mcmc.Samples = 3000;
            mcmc.Enabled = true;
            mcmc.Enabled = true;
            // One notice per real change, in the order of assignment; repeated equal values add
            // nothing.
            Assert.Equal(new[] { "Temperature", "BurnIn", "Samples", "Enabled" }, notices);

            // Enabled2 clears Enabled without raising any notice, so the count stays at 4.
            mcmc.Enabled2 = false;
            Assert.False(mcmc.Enabled);
            Assert.Equal(4, notices.Count);
        }
    }
}

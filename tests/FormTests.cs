/*
 * Checks frmGraph's plotting by feeding samples through TakeData and reading back the data sources
 * of its single PlotterDisplayEx. Each test compares source names and sample points with values
 * worked out by hand.
 */
using System.Linq;
using GraphLib;
using WindowsFormsApplication1;
using Xunit;

namespace FFBAnalysis.Tests
{
    public class FormTests
    {
        private static PlotterDisplayEx Plot(double[] shaft, double[] perc, double optimal)
        {
            frmGraph form = new frmGraph();
            // The current strength is fixed at 35, so the current-strength source name carries
            // [35].
            form.TakeData(shaft, perc, shaft.Length, optimal, 35);
            return form.Controls.OfType<PlotterDisplayEx>().Single();
        }

        [Fact]
        public void WithoutOptimalPlotsShaftForceAndCurrentStrength()
        {
            // An optimal of -1, which Program passes when there is no third argument, should give
            // only two sources.
            PlotterDisplayEx display = Plot(new[] { 12.5, -3 }, new[] { 0.35, -0.1 }, -1);

            Assert.Equal(new[] { "Shaft force (Nm)", "Current FFB strength [35] (%)" }, display.DataSources.Select(s => s.Name));
            Assert.Equal(new float[] { 0, 1 }, display.DataSources[1].Samples.Select(p => p.x));
            Assert.Equal(new float[] { 12.5f, -3 }, display.DataSources[0].Samples.Select(p => p.y));
            // Fractions plot as percentages: 0.35 becomes 35 and -0.1 becomes -10.
            Assert.Equal(35, display.DataSources[1].Samples[0].y, 3);
            Assert.Equal(-10, display.DataSources[1].Samples[1].y, 3);
        }

        [Fact]
        public void WithOptimalAddsCurveWithTheSignOfShaftForce()
        {
            PlotterDisplayEx display = Plot(new[] { 10.0, -10, 0 }, new[] { 0.0, 0, 0 }, 50);

            Assert.Equal(3, display.DataSources.Count);
            Assert.Equal("Optimal FFB strength [50] (%)", display.DataSources[2].Name);
            // Optimal points follow the sign of the shaft force: 10 gives 99.99, -10 gives -99.99
            // and 0 gives 0.
            Assert.Equal(99.99, display.DataSources[2].Samples[0].y, 2);
            Assert.Equal(-99.99, display.DataSources[2].Samples[1].y, 2);
            Assert.Equal(0, display.DataSources[2].Samples[2].y);
        }
    }
}

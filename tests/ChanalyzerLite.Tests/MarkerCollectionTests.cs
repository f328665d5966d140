using System.Drawing;
using Cohiba;
using Xunit;

namespace ChanalyzerLite.Tests
{
    public class MarkerCollectionTests
    {
        [Fact]
        public void ToggleAddsAMarkerAndRemovesTheOneWithinTheTolerance()
        {
            MarkerCollection markers = new MarkerCollection();
            int changes = 0;
            markers.MarkerCollectionChanged += delegate { changes++; };

            markers.ToggleMarkerVisibility(2437f);
            Assert.Equal(1, markers.Count);
            Marker marker = markers[0];
            Assert.Equal(2437f, marker.Frequency);
            Assert.Same(marker, markers.FindById(marker.Index));

            // 2.5 MHz away is outside the 2 MHz tolerance: a second marker.
            markers.ToggleMarkerVisibility(2439.5f);
            Assert.Equal(2, markers.Count);
            Assert.NotEqual(marker.Index, markers[1].Index);

            // Within the tolerance, the first marker is removed.
            markers.ToggleMarkerVisibility(2435.5f);
            Assert.Equal(1, markers.Count);
            Assert.False(markers.Contains(marker));
            Assert.Equal(3, changes);

            // A change to a marker is a change of the collection.
            markers[0].Current = -60f;
            Assert.Equal(4, changes);
        }

        [Fact]
        public void ColoursFollowTheCycleAndWrapAfterSeven()
        {
            MarkerCollection markers = new MarkerCollection();
            for (int i = 0; i < 8; i++)
            {
                markers.ToggleMarkerVisibility(2400f + i * 10);
            }
            Assert.Equal(Color.FromArgb(255, 0, 0), markers[0].Color);
            Assert.Equal(Color.FromArgb(255, 106, 0), markers[1].Color);
            Assert.Equal(markers[0].Color, markers[7].Color);

            // Removing a marker does not free its colour.
            markers.ToggleMarkerVisibility(2400f);
            markers.ToggleMarkerVisibility(2300f);
            Assert.Equal(Color.FromArgb(255, 106, 0), markers[7].Color);
        }
    }
}

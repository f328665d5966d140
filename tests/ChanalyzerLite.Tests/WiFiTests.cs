/*
 * Checks vendor lookup from the sample oui.txt, and checks that an APDataProvider's access point
 * list follows each scan of a text file named in STANDIN_SCAN_FILE. A lookup can hit a listed
 * vendor or miss with an empty string, and a missing file must throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using RalnoVan.WiFi;
using Xunit;

namespace ChanalyzerLite.Tests
{
    public class WiFiTests
    {
        [Fact]
        public void VendorsComeFromTheOuiFile()
        {
            AdapterVendors vendors = new AdapterVendors();
            vendors.LoadFromOui(Recordings.Sample("oui.txt"));
            Assert.Equal("Apple, Inc.", vendors.GetVendor("00:03:93:5E:20:B6"));
            Assert.Equal("", vendors.GetVendor("AA:BB:CC:00:00:01"));
            // TempName returns a new path that was never created. ThrowsAny also accepts
            // subclasses such as FileNotFoundException.
            Assert.ThrowsAny<IOException>(delegate { new AdapterVendors().LoadFromOui(Recordings.TempName(".txt")); });
        }

        [Fact]
        public void EachScanBringsTheAccessPointsUpToDate()
        {
            string scanFile = Recordings.TempName(".txt");
            File.WriteAllLines(scanFile, new string[] {
                "00:00:0C:4A:12:01,CoffeeShop,1,-71",
                "00:03:93:5E:20:B6,HomeNet,6,-38" });
            // Set before the provider is built, and cleared at the end along with the file so
            // later tests don't see it.
            Environment.SetEnvironmentVariable("STANDIN_SCAN_FILE", scanFile);
            AdapterVendors vendors = new AdapterVendors();
            vendors.LoadFromOui(Recordings.Sample("oui.txt"));
            using (Control parent = new Control())
            using (APDataProvider provider = new APDataProvider(new NetworkScanner(new WirelessAdapterProvider()), parent, vendors))
            {
                int scans = 0;
                provider.ScanCompleted += delegate { scans++; };
                // Choosing an adapter is expected to start the first scan. The ScanCompleted
                // counter shows when that scan has finished.
                provider.SelectedAdapter = provider.Adapters[0];
                Assert.True(Recordings.WaitFor(delegate { return scans >= 1; }));
                Assert.Equal(2, provider.AccessPoints.Count);

                File.WriteAllLines(scanFile, new string[] {
                    "00:03:93:5E:20:B6,HomeNet,6,-45",
                    "00:10:18:7C:33:0A,Office,11,-64",
                    "not a network" });
                // No wait follows, so Scan must update AccessPoints before it returns. HomeNet is
                // updated, Office is added, CoffeeShop is dropped, and the malformed line adds
                // nothing.
                provider.Scan();

                Dictionary<string, AccessPoint> seen = new Dictionary<string, AccessPoint>();
                foreach (AccessPoint ap in provider.AccessPoints)
                {
                    // Keyed by SSID, so a duplicate HomeNet entry would collapse here. The count
                    // of 2 still rules out any entry from the malformed line.
                    seen[ap.Ssid] = ap;
                }
                Assert.Equal(2, seen.Count);
                Assert.False(seen.ContainsKey("CoffeeShop"));
                Assert.Equal(-45, seen["HomeNet"].Rssi);
                Assert.Equal("Apple, Inc.", seen["HomeNet"].Vendor);
                Assert.Equal(11, seen["Office"].Channel);
                Assert.Equal("Broadcom", seen["Office"].Vendor);
            }
            Environment.SetEnvironmentVariable("STANDIN_SCAN_FILE", null);
            File.Delete(scanFile);
        }
    }
}

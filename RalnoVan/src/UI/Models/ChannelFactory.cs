/*
 * Builds the channel lists used to label a frequency axis. Each Build method empties the
 * collection it is given, offers a fixed table of Wi-Fi or Zigbee channels through AddChannel, and
 * returns that same instance. AddChannel keeps only channels that lie wholly inside the frequency
 * window fixed at construction. It gives each kept channel the next color from a shared palette. A
 * color is picked by how many channels were already kept, so the same channel can get a different
 * color under a different window.
 */
using Ralnovan.Core.Utils;
using RalnoVan.Utils;
using System.Drawing;

namespace RalnoVan.UI.Models
{
    public class ChannelFactory
    {
        /// <summary>
        /// Palette of 14 colors handed out in order by AddChannel. After the 14th kept channel the
        /// sequence starts over from the first color.
        /// </summary>
        internal static Color[] _colors = 
            new Color[] { Color.FromArgb(255, 0, 0), 
                          Color.FromArgb(0, 102, 51), 
                          Color.FromArgb(204, 153, 204), 
                          Color.FromArgb(255, 204, 51),  
                          Color.FromArgb(0, 51, 102), 
                          Color.FromArgb(153, 153, 153), 
                          Color.FromArgb(255, 153, 0), 
                          Color.FromArgb(153, 204, 255), 
                          Color.FromArgb(115, 78, 0), 
                          Color.FromArgb(255, 204, 102),
                          Color.FromArgb(127, 12, 206),
                          Color.FromArgb(255, 153, 153),
                          Color.FromArgb(0, 102, 153),
                          Color.FromArgb(102, 153, 51) };

        /// <summary>
        /// Inclusive bounds of the window in MHz. A channel is kept only if its whole span falls
        /// between them.
        /// </summary>
        private float _minFreqMhz;
        private float _maxFreqMhz;

        public ChannelFactory(float minFreqMhz, float maxFreqMhz)
        {
            _minFreqMhz = minFreqMhz;
            _maxFreqMhz = maxFreqMhz;
        }

        /// <summary>
        /// Clears first so that repeated calls rebuild the list rather than append to it. The 2.4
        /// GHz entries are offered before the 5 GHz groups. Entries outside the window are dropped
        /// without notice, so the returned collection can hold anywhere from none to all 38 listed
        /// channels.
        /// </summary>
        public BindingCollection<Channel> BuildWifiCollection(BindingCollection<Channel> collection)
        {
            collection.Clear();

            AddChannel(collection, new Channel(1, 2412, 22));
            AddChannel(collection, new Channel(2, 2417, 22));
            AddChannel(collection, new Channel(3, 2422, 22));
            AddChannel(collection, new Channel(4, 2427, 22));
            AddChannel(collection, new Channel(5, 2432, 22));
            AddChannel(collection, new Channel(6, 2437, 22));
            AddChannel(collection, new Channel(7, 2442, 22));
            AddChannel(collection, new Channel(8, 2447, 22));
            AddChannel(collection, new Channel(9, 2452, 22));
            AddChannel(collection, new Channel(10, 2457, 22));
            AddChannel(collection, new Channel(11, 2462, 22));
            AddChannel(collection, new Channel(12, 2467, 22));
            AddChannel(collection, new Channel(13, 2472, 22));
            AddChannel(collection, new Channel(14, 2484, 22));

            AddChannel(collection, new Channel(36, 5180, 20));
            AddChannel(collection, new Channel(40, 5200, 20));                      
            AddChannel(collection, new Channel(44, 5220, 20));
            AddChannel(collection, new Channel(48, 5240, 20));
            AddChannel(collection, new Channel(52, 5260, 20));
            AddChannel(collection, new Channel(56, 5280, 20));
            AddChannel(collection, new Channel(60, 5300, 20));
            AddChannel(collection, new Channel(64, 5320, 20));

            AddChannel(collection, new Channel(100, 5500, 20));
            AddChannel(collection, new Channel(104, 5520, 20));
            AddChannel(collection, new Channel(108, 5540, 20));
            AddChannel(collection, new Channel(112, 5560, 20));
            AddChannel(collection, new Channel(116, 5580, 20));
            AddChannel(collection, new Channel(120, 5600, 20));
            AddChannel(collection, new Channel(124, 5620, 20));
            AddChannel(collection, new Channel(128, 5640, 20));
            AddChannel(collection, new Channel(132, 5660, 20));
            AddChannel(collection, new Channel(136, 5680, 20));
            AddChannel(collection, new Channel(140, 5700, 20));           
            AddChannel(collection, new Channel(149, 5745, 20));
            AddChannel(collection, new Channel(153, 5765, 20));
            AddChannel(collection, new Channel(157, 5785, 20));
            AddChannel(collection, new Channel(161, 5805, 20));
            AddChannel(collection, new Channel(165, 5825, 20));
            return collection;
        }

        /// <summary>
        /// Follows the Wi-Fi build: clear, then offer the sub-GHz entries before the 2.4 GHz
        /// entries. List order, and therefore color order, follows ascending channel number.
        /// </summary>
        public BindingCollection<Channel> BuildZigbeeCollection(BindingCollection<Channel> collection)
        {
            collection.Clear();

            //868/915 MHz bands
            AddChannel(collection, new Channel(0, 868.3f, 2));
            AddChannel(collection, new Channel(1, 906, 2));
            AddChannel(collection, new Channel(2, 908, 2));
            AddChannel(collection, new Channel(3, 910, 2));
            AddChannel(collection, new Channel(4, 912, 2));
            AddChannel(collection, new Channel(5, 914, 2));
            AddChannel(collection, new Channel(6, 916, 2));
            AddChannel(collection, new Channel(7, 918, 2));
            AddChannel(collection, new Channel(8, 920, 2));
            AddChannel(collection, new Channel(9, 922, 2));
            AddChannel(collection, new Channel(10, 924, 2));

            //2.4 GHz
            AddChannel(collection, new Channel(11, 2405, 5));
            AddChannel(collection, new Channel(12, 2410, 5));
            AddChannel(collection, new Channel(13, 2415, 5));
            AddChannel(collection, new Channel(14, 2420, 5));
            AddChannel(collection, new Channel(15, 2425, 5));
            AddChannel(collection, new Channel(16, 2430, 5));
            AddChannel(collection, new Channel(17, 2435, 5));
            AddChannel(collection, new Channel(18, 2440, 5));
            AddChannel(collection, new Channel(19, 2445, 5));
            AddChannel(collection, new Channel(20, 2450, 5));
            AddChannel(collection, new Channel(21, 2455, 5));
            AddChannel(collection, new Channel(22, 2460, 5));
            AddChannel(collection, new Channel(23, 2465, 5));
            AddChannel(collection, new Channel(24, 2470, 5));
            AddChannel(collection, new Channel(25, 2475, 5));
            AddChannel(collection, new Channel(26, 2480, 5));

            return collection;
        }

        /// <summary>
        /// The test uses the channel's own MinFreqMhz and MaxFreqMhz, so a channel straddling
        /// either edge of the window is rejected, not clipped. The color index is read before Add,
        /// so the first kept channel gets _colors[0]. With 14 channels already present, 14 % 14 = 0
        /// wraps back to the first color. A rejected channel's color is left untouched.
        /// </summary>
        private void AddChannel(BindingCollection<Channel> collection, Channel channel)
        {
            if (channel.MinFreqMhz >= _minFreqMhz && channel.MaxFreqMhz <= _maxFreqMhz)
            {
                channel.Color = _colors[collection.Count % _colors.Length];
                collection.Add(channel);
            }
        }
    }
}

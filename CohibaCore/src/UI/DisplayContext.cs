/*
 * Names the three kinds of view a display can show.
 */
namespace Cohiba.Core.UI
{
    public enum DisplayContext
    {
        Frequency,
        WiFi,
        Zigbee
    }
}

/*
 * States a player can be in, from waiting and playing through rewinding, fast-forwarding and
 * updating.
 */
namespace Ralnovan.Core.IO
{
    public enum PlayerState
    {
        Waiting,
        Playing,
        Paused,
        Stopped,
        Rewinding,
        FastForwarding,
        Updating
    }
}

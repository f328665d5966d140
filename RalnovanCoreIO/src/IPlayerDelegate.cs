/*
 * Callbacks a player sends to its receiver: data added to or removed from either end of a window,
 * each enumerated sweep, model-reset brackets and time-span updates.
 */
namespace Ralnovan.Core.IO
{
    public interface IPlayerDelegate
    {
        void OnHeadDataAdded(object sender, DataWindowEventArgs args);
        void OnHeadDataRemoved(object sender, DataWindowEventArgs args);
        void OnTailDataAdded(object sender, DataWindowEventArgs args);
        void OnTailDataRemoved(object sender, DataWindowEventArgs args);
        void EnumerateDataHandler(SweepData sweepData);

        void BeginResetModel();
        void EndResetModel();
        void UpdateTimeSpan();
    }
}

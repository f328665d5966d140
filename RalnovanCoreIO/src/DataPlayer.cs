using System;
using System.Timers;

namespace Ralnovan.Core.IO
{
    /// <summary>
    /// Plays a data window into an IPlayerDelegate: Start hands it what the window holds, then
    /// keeps moving the window's head to the newest sweep in the file.
    /// </summary>
    public class DataPlayer : IDisposable
    {
        private static readonly double UpdateInterval = 250;

        private DataWindow _window;
        private IPlayerDelegate _playerDelegate;
        private Timer _timer;
        private PlayerState _state = PlayerState.Stopped;
        private object _lockObject = new object();

        public DataPlayer(DataWindow window, IPlayerDelegate playerDelegate)
        {
            _window = window;
            _playerDelegate = playerDelegate;
            _timer = new Timer(UpdateInterval);
            _timer.Elapsed += new ElapsedEventHandler(Update);
        }

        public PlayerState State
        {
            get { return _state; }
        }

        public void Start()
        {
            lock (_lockObject)
            {
                if (_state == PlayerState.Playing)
                {
                    return;
                }
                _playerDelegate.BeginResetModel();
                _window.Enumerate(_playerDelegate.EnumerateDataHandler);
                _playerDelegate.EndResetModel();

                _window.HeadDataAdded += _playerDelegate.OnHeadDataAdded;
                _window.HeadDataRemoved += _playerDelegate.OnHeadDataRemoved;
                _window.TailDataAdded += _playerDelegate.OnTailDataAdded;
                _window.TailDataRemoved += _playerDelegate.OnTailDataRemoved;

                _state = PlayerState.Playing;
                _timer.Start();
            }
        }

        public void Stop()
        {
            lock (_lockObject)
            {
                _timer.Stop();
                if (_state == PlayerState.Playing)
                {
                    _window.HeadDataAdded -= _playerDelegate.OnHeadDataAdded;
                    _window.HeadDataRemoved -= _playerDelegate.OnHeadDataRemoved;
                    _window.TailDataAdded -= _playerDelegate.OnTailDataAdded;
                    _window.TailDataRemoved -= _playerDelegate.OnTailDataRemoved;
                }
                _state = PlayerState.Stopped;
            }
        }

        private void Update(object sender, ElapsedEventArgs e)
        {
            lock (_lockObject)
            {
                if (_state != PlayerState.Playing)
                {
                    return;
                }
                TimeSpan behind = _window.DataEndTime - _window.HeadTime;
                if (behind > TimeSpan.Zero)
                {
                    _window.Move(behind);
                }
            }
        }

        public void Dispose()
        {
            Stop();
            _timer.Dispose();
        }
    }
}

// Stand-in for the radio acquisition service: makes and keeps one data handler per device.

using System;
using System.Collections.Generic;
using RalnoVan.Utils;

namespace Ralnovan.WiSpy
{
    public class FileHandlerProvider : IDisposable
    {
        #region Private Fields

        private Dictionary<Guid, DeviceDataHandler> _handlers = new Dictionary<Guid, DeviceDataHandler>();
        private object _lock = new object();

        #endregion

        #region Public Methods

        /// <summary>
        /// The device's handler: made (and so started) on the first call, then the same one until
        /// RemoveHandler.
        /// </summary>
        public IDataHandler GetHandler(Device device)
        {
            lock (_lock)
            {
                DeviceDataHandler handler;
                if (!_handlers.TryGetValue(device.Id, out handler))
                {
                    handler = new DeviceDataHandler(device, Singleton<FileManager>.Instance);
                    _handlers.Add(device.Id, handler);
                }
                return handler;
            }
        }

        /// <summary>
        /// Stops and forgets the device's handler, if it has one.
        /// </summary>
        public void RemoveHandler(Device device)
        {
            DeviceDataHandler handler;
            lock (_lock)
            {
                if (!_handlers.TryGetValue(device.Id, out handler))
                {
                    return;
                }
                _handlers.Remove(device.Id);
            }
            handler.Stop();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Stops and forgets every handler.
        /// </summary>
        public void Dispose()
        {
            List<DeviceDataHandler> handlers;
            lock (_lock)
            {
                handlers = new List<DeviceDataHandler>(_handlers.Values);
                _handlers.Clear();
            }
            foreach (DeviceDataHandler handler in handlers)
            {
                handler.Stop();
            }
        }

        #endregion
    }
}

// Stand-in for the radio device library: a list of presets found by name.

using System.Collections;
using System.Collections.Generic;

namespace Ralnovan.WiSpy
{
    /// <summary>
    /// Presets in the order they were added.
    /// </summary>
    public class PresetConfigCollection : IEnumerable<PresetConfig>
    {
        #region Private Fields

        private List<PresetConfig> _list;

        #endregion

        #region Constructors

        public PresetConfigCollection()
        {
            _list = new List<PresetConfig>();
        }

        /// <summary>
        /// Copies the given presets; null gives an empty collection.
        /// </summary>
        public PresetConfigCollection(List<PresetConfig> list)
        {
            _list = null == list ? new List<PresetConfig>() : new List<PresetConfig>(list);
        }

        #endregion

        #region Public Properties

        public int Count
        {
            get { return _list.Count; }
        }

        /// <summary>
        /// The first preset with the given name, or null when none has it.
        /// </summary>
        public PresetConfig this[string name]
        {
            get
            {
                foreach (PresetConfig config in _list)
                {
                    if (null != config && config.Name == name)
                    {
                        return config;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The presets themselves, as stored in the settings.
        /// </summary>
        public List<PresetConfig> List
        {
            get { return _list; }
        }

        #endregion

        #region Public Methods

        public void Add(PresetConfig config)
        {
            _list.Add(config);
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator<PresetConfig> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}

/*
 * Stand-in for the third-party ObservableDictionary, which no registry serves: only what
 * src/mw3shop.cs calls. Setting a value through the indexer raises KeyModified.
 */
using System;
using System.Collections.Generic;

namespace DigitalIdeaSolutions.Collections.Generic
{
    /// <summary>
    /// Add raises no event; only the indexer's setter notifies, after storing, passing the key and
    /// stored value.
    /// </summary>
    public class KeyModifiedEventArgs<TKey, TValue> : EventArgs
    {
        public TKey Key { get; }
        public TValue NewValue { get; }

        public KeyModifiedEventArgs(TKey key, TValue newValue)
        {
            Key = key;
            NewValue = newValue;
        }
    }

    public class ObservableDictionary<TKey, TValue>
    {
        public delegate void KeyModifiedEvent(object sender, KeyModifiedEventArgs<TKey, TValue> e);

        public event KeyModifiedEvent KeyModified;

        private readonly Dictionary<TKey, TValue> items = new Dictionary<TKey, TValue>();

        public void Add(TKey key, TValue value) => items.Add(key, value);

        public TValue this[TKey key]
        {
            get => items[key];
            set
            {
                items[key] = value;
                KeyModified?.Invoke(this, new KeyModifiedEventArgs<TKey, TValue>(key, value));
            }
        }
    }
}

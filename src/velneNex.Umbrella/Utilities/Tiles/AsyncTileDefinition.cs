/*
 * Pairs a tile instance with named property factories, each producing an IAsyncValue<object> when
 * invoked; the array is stored as passed, not copied.
 */
using System;
using System.Collections.Generic;

namespace velneNex.Umbrella.Utilities.Tiles
{
    internal class AsyncTileDefinition
    {
        public AsyncTileDefinition(ITileInstance instance, KeyValuePair<string, Func<IAsyncValue<object>>>[] keyValuePair)
        {
            Instance = instance;
            Properties = keyValuePair;
        }

        public KeyValuePair<string, Func<IAsyncValue<object>>>[] Properties { get; private set; }
        public ITileInstance Instance { get; private set; }
    }
}

/*
 * Enumerates the integers from min to max, starting at origin and then moving outward, alternately
 * below and above it, so values nearest origin come first. Example: origin 3, min 0, max 5 yields
 * 3, 2, 4, 1, 5, 0; once one side runs out, the other continues alone. An origin outside the range
 * yields nothing.
 */
namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Utils
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    internal class TwoWayEnumerable : IEnumerable<int>
    {
        private readonly int _origin;
        private readonly int _min;
        private readonly int _max;

        public TwoWayEnumerable(int origin, int min, int max)
        {
            _origin = origin;
            _min = min;
            _max = max;
        }

        public IEnumerator<int> GetEnumerator()
        {
            if (_origin < _min || _origin > _max)
            {
                yield break;
            }

            yield return _origin;
            var nbOfIterations = Math.Max(_max - _origin, _origin - _min);
            for (int i = 1; i <= nbOfIterations; i++)
            {
                int value = _origin - i;
                if (value >= _min)
                {
                    yield return value;
                }

                value = _origin + i;
                if (value <= _max)
                {
                    yield return value;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

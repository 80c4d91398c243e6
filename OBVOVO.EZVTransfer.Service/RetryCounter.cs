/*
 * Counts consecutive failures and maps that count to an escalating wait in seconds, capped at one
 * hour.
 */
using System;

namespace OBVOVO.EZVTransfer.Service
{
    class RetryCounter
    {
        private int[] _retryDelaysInSeconds = new int[] { 
                                                            30,
                                                            60,
                                                            3 * 60,
                                                            5 * 60,
                                                            10 * 60,
                                                            15 * 60,
                                                            30 * 60,
                                                            60 * 60
                                                        };

        /// <summary>
        /// Number of Increment calls since the last Reset.
        /// </summary>
        private uint _counter = 0;

        public void Increment()
        {
            _counter++;
        }

        public int Delay
        {
            get
            {
                // The index is the count capped at the last slot. Count 0 gives 30 s, count 2
                // gives 180 s, and count 7 or more gives 3600 s.
                return _retryDelaysInSeconds[Math.Min(_counter, _retryDelaysInSeconds.Length - 1)];
            }
        }

        public void Reset()
        {
            _counter = 0;
        }

        public uint Count
        {
            get { return _counter; }
        }
    }
}

using System;

namespace CallaTro.Utils
{
    /// <summary>
    /// One Random for the whole app, so that servers built at the same moment don't draw the same
    /// numbers.
    /// </summary>
    internal class RandomSingleton
    {
        private static RandomSingleton _instance;
        private Random random = new Random();

        public static RandomSingleton Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RandomSingleton();
                }
                return _instance;
            }
        }

        public int next(int max)
        {
            return random.Next(max);
        }
    }
}

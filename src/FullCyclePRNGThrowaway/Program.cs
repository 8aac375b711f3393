/*
 * Prints thirty pseudo-random values from a five-bit xorshift sequence, skipping any value above
 * 24 so each printed value falls in 1 to 24.
 */
using System;


namespace FullCyclePRNGThrowaway
{
    class Program
    {
        public Program()
        {
        }

        static void Main(string[] args)
        {
            //test random
            Random rand = new Random();
            // Next() is non-negative, so the seed is 1 to 30 and never zero.
            int startSeed = rand.Next() % 30 + 1;

            for (int i = 0; i < 30; i++)
            {
                do
                {
                    startSeed ^= (startSeed << 9);
                    startSeed &= 31;
                    startSeed ^= (startSeed >> 2);
                    startSeed &= 31;
                    startSeed ^= (startSeed << 3);
                    startSeed &= 31;
                } while (startSeed > 24);
                Console.WriteLine(startSeed);
            }
        }
    }
}

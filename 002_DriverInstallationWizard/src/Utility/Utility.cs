/*
 * Computes the greatest common divisor of two integers with Euclid's repeated-remainder loop.
 */
using System;
using System.Linq;

namespace DriverInstallationWizard.Utility
{
    public static class Utility
    {   //求两个数的最大公约数
        public static int MaxDivsion(int n1, int n2)
        {
            int min, max, temp;
            max = Math.Max(n1, n2);
            min = Math.Min(n1, n2);
            n1 = max;
            n2 = min;
            // Example (12, 18): 18 % 12 = 6, then 12 % 6 = 0, so 6 is returned; with (5, 0) the
            // loop never runs and 5 is returned.
            while (n2 != 0)
            {
                n1 = n1 > n2 ? n1 : n2;
                temp = n1 % n2;
                n1 = n2;
                n2 = temp;
            }
            return n1;
        }
    }
}

/*
 * Comparer whose Compare returns -1 for every pair of objects, whatever they are.
 */
using System.Collections.Generic;
using System.Collections;
using System.Windows;

namespace VelnoFen
{
 public    class MySort : IComparer
    {
        public int Compare(object x, object y)
        {
            return -1;
        }
    }
}

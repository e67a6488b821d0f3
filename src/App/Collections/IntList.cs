/*
 * Growable list of ints backed by an array that doubles when full. Add returns the index where the
 * value was stored. ToArray copies out only the used slots.
 */
using System;

namespace App.Collections {
    
    internal class IntList
    {
        private int[] items;

        private int count;

        public int Count {
            get {
                return this.count;
            }
        }
        
        public int this[int index] {
            get {
                return this.items[index];
            }
        }

        public IntList()
        {
            this.items = new int[16];
        }

        public int Add(int e)
        {
            if (this.count == this.items.Length)
            {
                // Full only when count equals capacity, which starts at 16, so the new size is 32,
                // then 64, and never zero.
                int[] grown = new int[this.count * 2];
                Array.Copy(this.items, 0, grown, 0, this.count);
                this.items = grown;
            }
            this.items[this.count] = e;
            // Post-increment returns the slot just written, for example 0 on the first Add.
            return this.count++;
        }

        public int[] ToArray()
        {
            int[] array = new int[this.count];
            Array.Copy(this.items, 0, array, 0, this.count);
            return array;
        }
    }
}

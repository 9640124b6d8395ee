/*
 * Serializable cash balance kept within Min and Max. Add and Deduct apply all or nothing:
 * 8,999,950 plus 100 would pass Max, so the balance stays unchanged.
 */
using System;

namespace Assets.Scripts.SniperCity
{
    [Serializable]
    public class Money
    {
        public int Max;
        public int Min;
        public int Amount;

        public Money()
        {
            Max = 9000000;
            Min = 0;
            Amount = 0;
        }

        public void Add(int count)
        {
            if (Amount + count <= Max)
                Amount += count;
        }

        public void Deduct(int count)
        {
            if (Amount - count >= Min)
                Amount -= count;
        }

    }
}

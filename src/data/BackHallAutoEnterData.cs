/*
 * Pairs a back-to-hall entry choice with any payload; setNormalData sets only the choice.
 */
using System;

namespace data
{
    public struct BackHallAutoEnterData
    {
        public BACK_TO_HALL_ENTER autoEnter;
        public Object Data;

        public void setNormalData()
        {
            autoEnter = BACK_TO_HALL_ENTER.NORMAL_HALL;
        }
    }
}

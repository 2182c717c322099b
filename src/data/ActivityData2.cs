/*
 * Plain data holder pairing an id, a room id and an open flag.
 */
namespace data
{
    public class ActivityData2
    {
        public int id;
        public int roomid;
        public bool isOpen;
        public ActivityData2()
        {
        }
    }
}

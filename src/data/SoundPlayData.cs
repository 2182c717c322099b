/*
 * Defines a value type that carries the settings for a play or stop sound request, with two extra
 * slots for effects that vary with play.
 */
namespace data
{
    /// <summary>
    /// SoundData data
    /// </summary>
    public struct SoundPlayData
    {
        public float  volume;
        public int    isLoop;
        public int    playOrStop;//-1 stop;1 play
        public float  otherParm;//比如台球旋转音效curTipRotation 
        public int    otherParm2;//比如假如curSide，根据左喷和右喷播放不一样的音效


        /// <summary>初始化
        /// playOrStop-1 stop;1 play
        /// </summary>
        public SoundPlayData Init(int playOrStop = 1, float volume = 1, int isLoop = 0, float otherParm = 0, int otherParm2 = 0)
        {
            this.volume = volume;
            this.isLoop = isLoop;
            this.playOrStop = playOrStop;
            this.otherParm = otherParm;
            this.otherParm2 = otherParm2;
            return this;
        }
    }

}

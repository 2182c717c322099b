/*
 * Holds the selected AI model number as a mutable static defaulting to 1.
 */
namespace data
{
    public class AIConfig
    {
        //选择的AI模型
        public static int AI_MODEL = 1;
    }
}

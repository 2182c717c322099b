/*
 * Builds ad-slot image URLs by joining the server's XML URL, the image path constant and a file
 * name made from the id.
 */
namespace data
{
    //活动配置
    public class ActiviteConfig
    {
        public ActiviteConfig()
        {
        }

        //获取广告位大图
        public static string getBigIconUrl(int id)
        {
            string url = string.Empty;

            url += WebServer.getXMLURL();
            url += WebServer.GET_IMAGE_URL;

            // For id 5 this appends "sign_tobig_5.jpg".
            url += "sign_tobig_" + id + ".jpg";

            return url;
        }

        //获取广告位小图
        public static string getSmallIconUrl(int id)
        {
            string url = string.Empty;

            url += WebServer.getXMLURL();
            url += WebServer.GET_IMAGE_URL;

            // The small image is a .png, not a .jpg.
            url += "sign_small_" + id + ".png";

            return url;
        }


    }
}

/*
 * Plain collision record holding two ball numbers, a time, a distance and an x, y position. Every
 * field defaults to zero.
 */
namespace collision
{
public class CollisionData
{
    public int ballA;
    public int ballB;
    public double time;
    public double distance;
    public double x;
    public double y;

    public CollisionData(int a = 0,int b = 0,double t = 0,double dis = 0,double x = 0,double y = 0)
    {
        this.ballA = a;
        this.ballB = b;
        this.time = t;
        this.distance = dis;
        this.x = x;
        this.y = y;
    }
}
}

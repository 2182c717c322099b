/*
 * Animates one digit reel by sliding its items down through a window: one item enters from y 200
 * while the current one leaves past -200. onStartRoll sets status 1, which scrolls at a constant
 * speed. onSelectNumber sets status 2. Update then lowers the speed to the minimum and stops once
 * the item at the target index is current, snapping it to the centre and calling the supplied
 * callback.
 */
using UnityEngine;

/// <summary>
/// 数字滚动组件
/// </summary>
public class RollNumber : MonoBehaviour
{
    private const int Y_TOP = 200;
    private const int Y_CENTER = 0;
    private const int Y_BOTTOM = -200;

    public GameObject[] lstItems;
    
    private int mIndex = 0;
    private int mNumber = 0;

    private int speed = 0;
    private int maxSpeed = 0;
    private int minSpeed = 0;
    private short status = 0;

    public delegate void RunCallBack();
    private RunCallBack runCallBack;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (status == 0)
        {
            return;
        }

        // Stopping needs both the minimum speed and the target item being current. It snaps
        // wherever that item happens to be, so the last frame can jump.
        if (status == 2 && speed <= minSpeed && mIndex == mNumber)
        {
            int n = mIndex < lstItems.Length - 1 ? mIndex + 1 : 0;
            lstItems[n].transform.localPosition = new Vector3(0f, Y_TOP, 0f);

            lstItems[mIndex].transform.localPosition = new Vector3(0f, Y_CENTER, 0f);

            this.status = 0;

            if (runCallBack != null)
            {
                this.runCallBack();
            }

            return;
        }

        // The speed drops by 200 on every tenth frame, so 2000 reaches 1200 after four steps,
        // about 40 frames.
        if (status == 2 && Time.frameCount % 10 == 0 && speed > minSpeed)
        {
            speed = Mathf.Max(this.speed - Y_TOP, minSpeed);
        }

        // A negative step moves the items downward.
        this.moveItems(-Time.deltaTime * speed);
    }

    private void moveItems(float s)
    {
        int n = lstItems.Length;
        int p = (mIndex < n - 1) ? mIndex + 1 : 0;

        // Every item other than the current one and the next is parked at the edge it will enter
        // from: the top when moving down.
        for (int i = 0; i < n; i++)
        {
            if (i != mIndex && i != p)
            {
                lstItems[i].transform.localPosition = new Vector3(0f, (s < 0f) ? Y_TOP : Y_BOTTOM, 0f);
            }
        }

        lstItems[mIndex].transform.localPosition += new Vector3(0f, s, 0f);
        float yPos = lstItems[mIndex].transform.localPosition.y;

        // The next item starts moving only once the current one has crossed the centre. Since it
        // waits at 200, the two stay 200 apart.
        if ((s < 0f && yPos < 0f) || (s > 0f && yPos > 0f))
        {
            lstItems[p].transform.localPosition += new Vector3(0f, s, 0f);
        }

        if ((s < 0f && yPos < -200f) || (s > 0f && yPos > 200f))
        {
            // Past -200 the current item has left the window, and the next one becomes current,
            // wrapping from the last index to 0.
            mIndex = p;
        }
    }

    /// <summary>
    /// 开始滚数字
    /// </summary>
    /// <param name="speed1">起始速度</param>
    /// <param name="speed2">降低速度</param>
    public void onStartRoll(int speed1 = 2000, int speed2 = 1200)
    {
        this.maxSpeed = speed1;
        this.minSpeed = speed2;
        this.speed = maxSpeed;

        this.status = 1;
    }

    /// <summary>
    /// 设置最终值
    /// </summary>
    /// <param name="n"></param>
    public void onSelectNumber(int n, RunCallBack callBack = null)
    {
        this.mNumber = n;
        this.runCallBack = callBack;

        this.status = 2;
    }
}

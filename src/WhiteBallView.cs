using UnityEngine;
using math;
using room.model;

/// <summary>
/// Ball in hand. While the shooter may place the cue ball (GameConfig.freePutWhiteBall 1: in the
/// start area, 2: anywhere), the click area lies over the cue ball; pressing it picks the ball up,
/// dragging moves it (one table unit per screen pixel), releasing puts it down on the nearest free
/// spot (ResetBall) or back where it was. Online, each move is sent (274) and so is the placing
/// (289); getPutDownWhiteBall places the ball where the rival put it.
/// </summary>
public class WhiteBallView : MonoBehaviour
{
    public GameObject whiteResetArea;
    public GameObject handPutIcon;
    public GameObject freePutIcon;
    public GameObject clickArea;
    public BilliardCueControl billiardCue;
    public BallView ball;

    private GameObject listenedArea;
    private int shownMode = -1;
    private bool isDragging;
    private Number2D dragStart;
    private Number2D dragPoint;

    void Update()
    {
        if (ball == null || ball.Ball == null || clickArea == null)
            return;
        if (listenedArea != clickArea)
        {
            listenedArea = clickArea;
            UIEventListener listener = UIEventListener.Get(clickArea);
            listener.onPress += onPress;
            listener.onDrag += onDrag;
        }
        int mode = canPut() ? GameConfig.freePutWhiteBall : 0;
        if (mode != shownMode)
        {
            shownMode = mode;
            NGUITools.SetActive(clickArea, mode != 0);
            NGUITools.SetActive(whiteResetArea, mode == 1);
            NGUITools.SetActive(handPutIcon, mode == 1);
            NGUITools.SetActive(freePutIcon, mode == 2);
        }
        if (mode != 0)
        {
            clickArea.transform.position = ball.BallPosition;
        }
    }

    private bool canPut()
    {
        return GameConfig.freePutWhiteBall != 0 && !GameConfig.isBallRolling && !GameConfig.isShutBall
            && (!GameConfig.isOnLineGame || GameConfig.curTurn == 1)
            && ball.Ball.state == LogicalBall.nSTATE_IN_PLAY;
    }

    private void onPress(GameObject go, bool isPressed)
    {
        if (isPressed && canPut())
        {
            isDragging = true;
            GameConfig.isClickUI = true;
            dragStart = new Number2D(ball.Ball.position.x, ball.Ball.position.y);
            dragPoint = new Number2D(dragStart.x, dragStart.y);
            billiardCue.hide();
        }
        else if (!isPressed && isDragging)
        {
            isDragging = false;
            GameConfig.isClickUI = false;
            Number2D point = ResetBall.getNearPoint(ball.Ball, dragPoint, GameConfig.freePutWhiteBall == 1);
            if (point == null)
            {
                point = dragStart;
            }
            putDown(point.x, point.y);
            if (GameConfig.isOnLineGame)
            {
                SocketManager.Instance.Sender.sendPutWhiteBall(point.x, point.y);
            }
            billiardCue.show(true, false);
            billiardCue.MovingWhiteResetCue(true);
        }
    }

    private void onDrag(GameObject go, Vector2 delta)
    {
        if (!isDragging)
            return;
        dragPoint = ResetBall.outUmpire(dragPoint.x + delta.x, dragPoint.y + delta.y,
            GameConfig.freePutWhiteBall == 1 ? Config.TABLE_START_RECT : Config.TABLE_RECT);
        putDown(dragPoint.x, dragPoint.y);
        if (GameConfig.isOnLineGame)
        {
            SocketManager.Instance.Sender.sendMovePutWhiteBall(dragPoint.x, dragPoint.y);
        }
    }

    /// <summary>
    /// Places the cue ball at (x, y) in table units, at rest.
    /// </summary>
    public void getPutDownWhiteBall(double x, double y)
    {
        putDown(x, y);
    }

    private void putDown(double x, double y)
    {
        ball.Ball.position = new Number2D(x, y);
        ball.Ball.initPos();
        ball.initBall();
    }

    void OnDestroy()
    {
        UIEventListener listener = listenedArea != null ? listenedArea.GetComponent<UIEventListener>() : null;
        if (listener != null)
        {
            listener.onPress -= onPress;
            listener.onDrag -= onDrag;
        }
    }
}

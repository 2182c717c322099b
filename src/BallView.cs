using System;
using System.Collections;
using UnityEngine;
using room.model;

/// <summary>
/// The view of one ball. Its local position is the ball's table position (BallControl's local
/// space is table units, z = GameConfig.BALL_LOCZ) and its rotation the ball's orientation. A
/// pocketed ball leaves the table: it rolls into its pocket and is hidden until BallControl shows
/// it in a rack.
/// </summary>
public class BallView : MonoBehaviour
{
    /// <summary>Marks a ball the shooter may aim at.</summary>
    public GameObject shootMark;
    [HideInInspector]
    public LogicalBall Ball;

    private const float ROLL_IN_TIME = 0.2f;
    private Vector3 scale = Vector3.zero;

    public Vector3 BallPosition
    {
        get { return transform.position; }
    }

    void Update()
    {
        if (Ball != null && Ball.state == LogicalBall.nSTATE_IN_PLAY)
        {
            transform.localPosition = new Vector3((float)Ball.position.x, (float)Ball.position.y, GameConfig.BALL_LOCZ);
            updateBallTrans();
        }
    }

    /// <summary>
    /// Puts the view where its ball is; only a ball in play is shown.
    /// </summary>
    public void initBall()
    {
        if (scale == Vector3.zero)
        {
            scale = transform.localScale;
        }
        transform.localScale = scale;
        transform.localPosition = new Vector3((float)Ball.position.x, (float)Ball.position.y, GameConfig.BALL_LOCZ);
        gameObject.SetActive(Ball.state == LogicalBall.nSTATE_IN_PLAY);
    }

    public void inRotation()
    {
        transform.localRotation = new Quaternion((float)Ball.rotX, (float)Ball.rotY, (float)Ball.rotZ, (float)Ball.rotW);
    }

    public void updateBallTrans()
    {
        inRotation();
    }

    public void setEnabledShootBall(bool isEnabled)
    {
        NGUITools.SetActive(shootMark, isEnabled);
    }

    /// <summary>
    /// Rolls the view into the pocket its ball dropped into, then calls back.
    /// </summary>
    public void RollInEffect(Action callback)
    {
        // A ball rolls into its pocket in view, even one hidden while it was in hand.
        gameObject.SetActive(true);
        StartCoroutine(rollIn(callback));
    }

    IEnumerator rollIn(Action callback)
    {
        if (scale == Vector3.zero)
        {
            scale = transform.localScale;
        }
        Vector3 from = transform.localPosition;
        Vector3 to = new Vector3((float)Ball.position.x, (float)Ball.position.y, GameConfig.BALL_LOCZ);
        float time = 0;
        while (time < ROLL_IN_TIME)
        {
            time += Time.deltaTime;
            float k = Mathf.Clamp01(time / ROLL_IN_TIME);
            transform.localPosition = Vector3.Lerp(from, to, k);
            transform.localScale = scale * (1 - 0.5f * k);
            yield return null;
        }
        transform.localScale = scale;
        callback();
    }

    /// <summary>Waiting for its turn to be shown in a rack.</summary>
    public void inWaitPocket()
    {
        gameObject.SetActive(false);
    }

    /// <summary>Shown in the rack BallControl moved it to.</summary>
    public void inPocket()
    {
        transform.localScale = scale == Vector3.zero ? transform.localScale : scale;
        gameObject.SetActive(true);
    }

    /// <summary>Takes the ball off the table for good (the older tutorial, game/NewHandGame.2.cs).</summary>
    public void removeBallWithPos()
    {
        Ball.state = LogicalBall.nSTATE_POCKETED;
        gameObject.SetActive(false);
    }

    /// <summary>The cue ball is off the table until the game puts it back.</summary>
    public void whiteInPocket()
    {
        gameObject.SetActive(false);
    }
}

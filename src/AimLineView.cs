using UnityEngine;
using room.model;

/// <summary>
/// The aim guide under the cue: a line from the cue ball to where it first meets a ball or a
/// cushion, the cue ball at that contact, and from there the struck ball's path (or, with
/// isAimBoundLine, the cue ball's rebound off the cushion), extLineLength long. A line is an
/// object at its start, turned along it, with localScale.x its length. The mark shows the shooter
/// that the aimed ball is not one of theirs.
/// </summary>
public class AimLineView : MonoBehaviour
{
    public GameObject aimLine;
    public GameObject ghostBall;
    public GameObject targetLine;
    public GameObject forbidMark;

    public void updateShow(bool isShow, Vector3 cuePos, Vector3 whiteBallPos, int targetBall, bool isSelf,
                           bool isAimBoundLine, bool isTargetBoundLine, float extLineLength)
    {
        LogicalBall white = Table.guideBall;
        double dx = whiteBallPos.x - cuePos.x, dy = whiteBallPos.y - cuePos.y;
        double len = System.Math.Sqrt(dx * dx + dy * dy);
        if (!isShow || white == null || white.state != LogicalBall.nSTATE_IN_PLAY || len == 0)
        {
            CueEngine.aimBall = null;
            NGUITools.SetActive(gameObject, false);
            return;
        }
        NGUITools.SetActive(gameObject, true);
        CueEngine.aim(white.position, dx / len, dy / len);

        // Table units map one to one onto world units around the cue ball.
        Vector3 contact = whiteBallPos + new Vector3((float)(CueEngine.aimPoint.x - white.position.x), (float)(CueEngine.aimPoint.y - white.position.y), 0);
        setLine(aimLine, whiteBallPos, contact);
        ghostBall.transform.position = contact;

        LogicalBall aimed = CueEngine.aimBall;
        Vector3 from = contact;
        if (aimed != null)
        {
            from = whiteBallPos + new Vector3((float)(aimed.position.x - white.position.x), (float)(aimed.position.y - white.position.y), 0);
        }
        Vector3 to = from + new Vector3((float)CueEngine.aimDirection.x, (float)CueEngine.aimDirection.y, 0) * extLineLength;
        setLine(targetLine, from, to);
        NGUITools.SetActive(targetLine, aimed != null || isAimBoundLine);
        NGUITools.SetActive(forbidMark, isSelf && aimed != null && targetBall != 0 && BallControl.getBallFlag(aimed.number) != targetBall);
    }

    private void setLine(GameObject line, Vector3 from, Vector3 to)
    {
        Vector3 d = to - from;
        line.transform.position = from;
        line.transform.rotation = Quaternion.Euler(0, 0, (float)(System.Math.Atan2(d.y, d.x) * 180 / System.Math.PI));
        line.transform.localScale = new Vector3(new Vector2(d.x, d.y).magnitude, 1, 1);
    }
}

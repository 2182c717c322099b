/*
 * Shows a numbered star marker over a table pocket while its circle spins. The object hides itself
 * on Awake. show picks the circle and number sprites by numID, and only when both exist in their
 * atlases does it size them, move the object to the pocket chosen by posID and activate it. Update
 * turns the circle by 500 degrees per second in the negative z direction.
 */
using UnityEngine;
using room.model;

public class RoomStarView : MonoBehaviour
{

	public UISprite circle;
	public UISprite num;

	// Use this for initialization
	void Awake ()
	{
		NGUITools.SetActive(gameObject, false);
	}

	void Start ()
	{
	}

	void Update()
	{
		circle.transform.Rotate(0, 0, Time.deltaTime * (-500));
	}

	public void show(int numID, int posID)
	{
		 string circleName = "roomUIStarCircle_" + numID;
		 string numName = "roomUIStarNum_" + numID;

		// If either sprite is missing, the object stays inactive and unchanged.
		if (circle.atlas.GetSprite(circleName) == null || num.atlas.GetSprite(numName) == null)
		{
			DebugUtils.Log("no sprite numID="+numID);
			return;
		}

		circle.spriteName = circleName;
		circle.MakePixelPerfect();
		num.spriteName = numName;
		num.MakePixelPerfect();


		setStarPos(posID);
		NGUITools.SetActive(gameObject, true);
	}

	public void gameDestroy()
	{
		circle = null;
		num = null;
		
		NGUITools.SetActive(gameObject, false);
		NGUITools.Destroy(gameObject);
	}

	// 设置星星的位置
	private void setStarPos(int posID)
	{
		int[,] pocketCenterPos = room.model.Config.POCKET_POS;
		
		// posID selects a row of the pocket table; each row's first two values become the x and y
		// of the world position, with z fixed at 11.
		Vector3[] Position = new Vector3[pocketCenterPos.Length];
		for (int i = 0; i < pocketCenterPos.GetLength(0); i++)
		{
			Position[i] = new Vector3(pocketCenterPos[i, 0], pocketCenterPos[i, 1], 11.0F);
		}
		
		transform.position = Position[posID];
		// Rotate is applied relative to the current rotation, so each call adds this turn to the
		// one before.
		transform.Rotate(0, 180, 180);
	}
}

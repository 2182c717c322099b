/*
 * Adds page snapping to UIDraggablePanel when isScrollOnePage is set. Page n, counted from 1, sits
 * at local x = (1 - n) * ScrollWidth and is held as scrollNum or targetNum = -n; with 960, page 3
 * is x = -1920. After release, a last drag step past 10 units moves one page within 1..totalItem,
 * and anything smaller snaps to the nearest page.
 */
using UnityEngine;

public class SpecialDragPanel : UIDraggablePanel
{
	private Vector2 dragDelta = Vector3.zero;			//拖动的距离
	public bool isScrollOnePage=false;					//是否按每页来刷
	public float ScrollWidth = 960.0f;					//每页的宽度
	public int totalItem=1;								//总共有几页
	int scrollNum = -1;									//滚动的情况
	int targetNum=-1;									//目标滚动情况
	int curNum=1;										//当前位置

	bool isForcedSetPos=false;							//强制设定位置

	public override void PressHandle(bool pressed)
	{
		base.PressHandle(pressed);
		if (pressed && isScrollOnePage) {
			// Records the page under the panel at press; x = -960 gives scrollNum -2 and curNum 2.
			scrollNum = Mathf.RoundToInt (gameObject.transform.localPosition.x / ScrollWidth)-1;
			curNum=-scrollNum;
		}
	}

	public override void DragHandle(Vector2 delta)
	{
		base.DragHandle(delta);
		dragDelta=delta;
	}

	public override void LateUpdateNoPress(float delta)
	{
		base.LateUpdateNoPress (delta);
		if(isForcedSetPos)
		{
			dragDelta=Vector3.zero;
			isForcedSetPos=false;
			return;
		}

		if (isScrollOnePage) {
			Vector3 position = gameObject.transform.localPosition;
			if(dragDelta.x<-10f)
			{
				if(scrollNum!=-totalItem)
				{
					targetNum=scrollNum-1;
				}
			}
			else if(dragDelta.x>10f)
			{
				if(scrollNum!=-1)
				{
					targetNum=scrollNum+1;
				}
			}
			else
			{
				targetNum = Mathf.RoundToInt (position.x / ScrollWidth) - 1;
			}
			//判断精确度
			if(Mathf.Abs(position.x - (targetNum + 1) * ScrollWidth)>0.001f)
			{
				curNum=-targetNum;
				Vector3 rePosition=Vector3.zero;
				rePosition.x = (targetNum + 1)* ScrollWidth - position.x;
				// Spring-damps the remaining distance each frame, so the panel eases in until it
				// is within 0.001.
				rePosition = NGUIMath.SpringDampen(ref rePosition, ScrollWidth/2f, delta);
				MoveRelative(rePosition);
			}
		}
	}

	/// <summary>
	/// Jumps straight to page num without the spring; isForcedSetPos makes the next release update
	/// skip snapping and clear the old drag.
	/// </summary>
	public void setShowLocPos(int num)
	{
		DisableSpring ();
		isForcedSetPos = true;
		curNum = num;
		targetNum =	 scrollNum = -num;
		Vector3 position = gameObject.transform.localPosition;
		Vector3 rePosition=Vector3.zero;
		rePosition.x = (targetNum + 1)* ScrollWidth - position.x;
		MoveRelative (rePosition);
	}

	public int curPageNum
	{
		get{return curNum;}
	}
}

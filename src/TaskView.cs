using UnityEngine;

/// <summary>
/// Task window with three tabs: 1 growth tasks (TaskProView), 2 daily tasks (TaskDailyView), 3 title
/// tasks (TaskTitleView). current starts at 0, so no tab shows until one is selected.
/// </summary>
public class TaskView : MonoBehaviour
{
	public SelectBox proBtn;
	public SelectBox dailyBtn;
	public SelectBox titleBtn;
	public TaskProView proView;
	public TaskDailyView dailyView;
	public TaskTitleView titleView;
	private int current;

	void onClickPro(bool selected) {
		if (selected) {
			setBoxView(1);
		}
	}

	void onClickDaily(bool selected) {
		if (selected) {
			setBoxView(2);
		}
	}

	void onClickTitle(bool selected) {
		if (selected) {
			setBoxView(3);
		}
	}

	void showSelectedView() {
		proView.gameObject.SetActive(current == 1);
		dailyView.gameObject.SetActive(current == 2);
		titleView.gameObject.SetActive(current == 3);
	}

	/// <summary>
	/// Re-selecting the active tab returns early, so no sound plays and nothing is redrawn.
	/// </summary>
	public void setBoxView(int index) {
		if (current == index) {
			return;
		}
		SoundEffect.PlayBtnEffect();

		current = index;

		proBtn.Selected = current == 1;
		dailyBtn.Selected = current == 2;
		titleBtn.Selected = current == 3;
		showSelectedView();
	}

	// The older client's hall (HallManager) opens the window itself: showface when it is made,
	// show once the tasks are in.
	public GameObject msgSender;

	public void showface() {
		NGUITools.SetActive(gameObject, true);
	}

	public void show() {
		setBoxView(1);
	}

	void onClickBack() {
		SoundEffect.PlayBtnEffect();
		UIManager.Instance.CloseAndDispose(gameObject, "task/TaskView");
	}
}

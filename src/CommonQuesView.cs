/*
 * Keeps a row of page-indicator sprites in step with a drag panel by polling its page number each
 * frame. When the page changes, the previous page's sprite is dimmed to 0.2 alpha and the new
 * one's is set fully opaque.
 */
using UnityEngine;
public class CommonQuesView : MonoBehaviour
{
    public SpecialDragPanel specialDragPanel;
    public UISprite[] objArr;
    private int curPageNum;
    public CommonQuesView()
    {
    }
    private void Start()
    {
    }
    private void Update()
    {
        if (this.curPageNum != this.specialDragPanel.curPageNum)
        {
            // Page numbers map to sprites one-based, so page 2 uses objArr[1]. Page 0 or any page
            // beyond the array changes no sprite.
            if (this.curPageNum - 1 >= 0 && this.curPageNum - 1 < this.objArr.Length)
            {
                this.objArr[this.curPageNum - 1].alpha = 0.2f;
            }
            this.curPageNum = this.specialDragPanel.curPageNum;
            if (this.curPageNum - 1 >= 0 && this.curPageNum - 1 < this.objArr.Length)
            {
                this.objArr[this.curPageNum - 1].alpha = 1f;
            }
        }
    }
    public void show()
    {
        base.gameObject.SetActiveRecursively(true);
    }
    public void hide()
    {
        base.gameObject.SetActiveRecursively(false);
    }
}

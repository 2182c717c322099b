using UnityEngine;

/// <summary>
/// 旋转组件
/// </summary>
public class UIRotation : MonoBehaviour
{
    /// <summary>
    /// 旋转速度
    /// </summary>
    public int Speed = 200;

    void Update()
    {
        // Degrees per second about Z; 200 makes a full turn in 1.8 s.
        transform.Rotate(new Vector3(0.0f, 0.0f, Time.deltaTime * Speed));
    }
}

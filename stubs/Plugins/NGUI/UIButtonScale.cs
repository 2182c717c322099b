// Stand-in for NGUI 2.x UIButtonScale: holds only what the game calls (the type). Nothing is
// drawn, so the press scale effect is left out.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}

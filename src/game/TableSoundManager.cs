/*
 * Holds a message target and four table sound sources passed in through its constructor, plus two
 * public flags for interface and table sounds; it plays nothing itself.
 */
using UnityEngine;

namespace game
{
	public class TableSoundManager : MonoBehaviour
	{
		private  GameObject msgObject;
		
		#region 球台声音
		private AudioSource Cue_1;
		private AudioSource Hit_1;
		private AudioSource pocket_1;
		private AudioSource side_1;
		#endregion

		public bool isPlayInterface;//是否播放界面声音
		public bool isPlayTableSound;//是否播放桌面声音

		//声音可以通过setting上下文设置
		public TableSoundManager (GameObject gameObject, AudioSource Cue, AudioSource Hit, AudioSource pocket, AudioSource side)
		{
			msgObject = gameObject;
			Cue_1 = Cue;
			Hit_1 = Hit;
			pocket_1 = pocket;
			side_1 = side;
			
		}
	}
}

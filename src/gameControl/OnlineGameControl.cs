/*
 * Holds only empty lifecycle hooks and an empty init, so constructing it or calling any method
 * changes no state and has no effect on the game.
 */
using UnityEngine;


using data;
using room.model;
using math;

namespace gameControl{
	/// <summary>
    /// 此文件已无作用
	/// </summary>
	public class OnlineGameControl
    {
	 
		
		public OnlineGameControl(){

		}
		
		public void controlAwake(){

        }
		
		public void controlStart(){
		}
		
		public void controlUpdata(){
		}
		
		public void controlFixedUpdate(){
		}
		
		public void controlApplicationPause(){
		}

		public void controlDestroy(){
		}

		public void removeEvent()
		{
		}
        
		/// <summary>
		/// Init 
		/// </summary>
		public void init() {

        }
    }    
}

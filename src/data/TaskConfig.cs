/*
 * Holds the task state and data-type constants, and turns the parsed question arrays into typed
 * objective objects. analysisTaskType reads the first element as the objective type code and
 * creates the matching TaskQData subclass; unknown codes get the base class. It then passes the
 * whole array to setData.
 */
using System;
using System.Collections;

namespace data{
	public class TaskConfig{
		public static int DATA_TYPE_TIMES = 1;
		public static int DATA_TYPE_LEVEL = 2;

		/// <summary>
		/// The values 1 to 4 are the cases that TaskItemView's state switch handles.
		/// </summary>
		public static int STATE_DOING = 1;
		public static int STATE_RECEIVE = 2;
		public static int STATE_GETAWARD =3;
		public static int STATE_COMPLETE = 4;
		public TaskConfig(){
		}
		
		/// <summary>
		/// The JSON text is parsed by JSONFXControl.getJsonInts. TaskData casts each element of the
		/// result to an ArrayList.
		/// </summary>
		public static ArrayList analysisArr(string jsonArr){
			ArrayList tempList = JSONFXControl.getJsonInts(jsonArr,true);
			return tempList;
		}

		public static TaskQDataBase analysisTaskType(ArrayList arr){
			TaskQDataBase tdb = null;
			int k = Convert.ToInt32(arr[0]);
			switch(k){
			case 1:
				tdb = new TaskQDataFight();
				break;
			case 2:
				tdb = new TaskQDataWinTimes();
				break;
			case 3:
				tdb = new TaskQDataReachLevel();
				break;
			case 4:
				tdb = new TaskQDataTodayFight();
				break;
			case 5:
				tdb = new TaskQDataTodayWinTs();
				break;
			case 6:
				tdb = new TaskQDataTodayPlaceF();
				break;
			case 7:
				tdb = new TaskQDataTodayPWTs();
				break;
			case 8:
				tdb = new TaskQDataPlaceFight();
				break;
			case 9:
				tdb = new TaskQDataPWF();
				break;
			case 11:
				tdb = new TaskQDataActivityPay();
				break;
			case 12:
				tdb = new TaskQDataActPayMount();
				break;
			// Codes without a case, 10 among them, fall back to TaskQDataBase.
			default:
				tdb = new TaskQDataBase();
				break;
			}
			tdb.setData(arr);
			return tdb;
		}
		
	}
}

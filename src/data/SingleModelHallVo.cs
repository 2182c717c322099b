/*
 * Holds the data records for single-player mode. SingleModeConfig keeps static settings and the
 * current scene and item. StepData and LevelData carry player progress and convert to and from
 * underscore-joined strings. StepRuleData and LevelRuleData hold the rules for each step and
 * level. LevelRuleData.addLevelData parses JSON condition strings into tables of win, grade,
 * punish and position rule objects, picking a subclass from the type in each row's first column.
 * Each rule object compares a game result against its thresholds and returns a star count or a win
 * code.
 */
using UnityEngine;
using System.Collections;

namespace data
{
    public class SingleModeConfig
    {
        public static int STEPDATA_NUM=5;
        public static int LEVELDATA_NUM=10;

        /// <summary>
        /// Prefix for step background sprite names; StepRuleData.setData appends the picture id to
        /// it.
        /// </summary>
        public static string SINGLE_MODE_HALL_NAME = "singleModeHall_";

		///进入单人模式后单人模式的分支  0 为主界面   1为关卡选择界面     2 为步骤界面  3为计时界面
		public static int  currentItem;
		/// <summary>
		/// judgeWitchSceneShow maps 0 and 2 to the step view and 1 and 3 to the level panel, and
		/// the hall's handlers write it as the player navigates.
		/// </summary>
		public static int currentSingleScene;

		public static bool GET_LOCAL_XML=false;
    }


    public class ForPhpData
    {
        public string lid="";
        public string record="";
    }
    public class LevelData
    {
        /// <summary>
        ///  关卡编号
        /// </summary>
        public int item=0;
        /// <summary>
        /// 一个小人物下的关卡数
        /// </summary>
        public int id=0;
        /// <summary>
        /// 星星数
        /// </summary>
        public int starNum=0;
        /// <summary>
        /// 0 表示不可打开  1为可打开
        /// </summary>
        public int open=0;

        /// <summary>
        /// Expects the four fields in the order getData writes them, such as "1_1_3_1" split on
        /// '_'. Each field must parse as an int or Convert throws.
        /// </summary>
        public void setData(string[] list)
        {
            this.item=System.Convert.ToInt32(list[0]);
            this.id=System.Convert.ToInt32(list[1]);
            this.starNum=System.Convert.ToInt32(list[2]);
            this.open=System.Convert.ToInt32(list[3]);
        }
        public string getData()
        {
            string str="";
            // Example: item 2, id 4, starNum 3, open 1 gives "2_4_3_1".
            str= item+"_"+id+"_"+starNum+"_"+open;
            return str;
        }

        public void setPhpData(int item, int id, int starNum, int open)
        {
            this.item = item;
            this.id = id;
            this.starNum = starNum;
            this.open = open;
        }
    }
    public class LevelRuleData
    {        
        public int item = 0;
        public int level = 0;
        public int leastMin = 0;
        public int max = 0;
        public int id ;
        public string name = "";
        public string goaldesc = "";
        public string winCondition = "";
        public string starCondition = "";
        public string punishCondition = "";
        public string pos = "";
        /// <summary>
        /// Keys "win", "grade", "punish" and "pos" hold sub-tables of rule objects, and "goaldesc"
        /// holds the raw description string.
        /// </summary>
        public NoSortHashTable levelHash = new NoSortHashTable();

        public void setData(int item, string name, int level, int leastMin, int max)
        {
            this.item = item;
            this.name = name;
            this.level = level;
            this.leastMin = leastMin;
            this.max = max;
        }

        /// <summary>
        /// Every call replaces all five entries and id, so the object keeps only the conditions
        /// from its most recent call.
        /// </summary>
        public void addLevelData( int id,string goaldesc, string winCondition, string starCondition,string punishCondition, string pos)
        {
            this.id=id;
            NoSortHashTable tmpWin=createWinCondition(winCondition);
            NoSortHashTable tmpGrad=createGradeCondition(starCondition);
            NoSortHashTable tmpPunish=createPunishCondition(punishCondition);
            NoSortHashTable tmpPos=createPosCondition(pos);
            if(levelHash.ContainsKey("win"))
            {
                levelHash["win"]=tmpWin;
            }else
            {
                levelHash.Add("win",tmpWin);
            }
            if(levelHash.ContainsKey("grade"))
            {
                levelHash["grade"]=tmpGrad;
            }else
            {
                levelHash.Add("grade",tmpGrad);
            }
            if(levelHash.ContainsKey("punish"))
            {
                levelHash["punish"]=tmpPunish;
            }else
            {
                levelHash.Add("punish",tmpPunish);
            }
            if(levelHash.ContainsKey("pos"))
            {
                levelHash["pos"]=tmpPos;
            }else
            {
                levelHash.Add("pos",tmpPos);
            }
            if (levelHash.ContainsKey("goaldesc"))
            {
                levelHash["goaldesc"] = goaldesc;
            }
            else
            {
                levelHash.Add("goaldesc", goaldesc);
            }
        }

        /// <summary>
        /// Each JSON row is [winType, condition, linkId, relation], and winType picks a PoleWin,
        /// TimeWin or EnterWin rule.
        /// </summary>
        private NoSortHashTable createWinCondition(string winCondition)
        {
            NoSortHashTable tmpHashtable =new NoSortHashTable();
            ArrayList winList=getListData(winCondition);

            WinBaseRuleData tempRule=null;
            int winType=0;
            int wincon=0;
            string linkId=string.Empty;
            int relation = 0;
            foreach(ArrayList tempInfo in winList)
            {
                winType = System.Convert.ToInt32(tempInfo[0].ToString());
                wincon = System.Convert.ToInt32(tempInfo[1].ToString());
                linkId = tempInfo[2].ToString();
                relation = System.Convert.ToInt32(tempInfo[3].ToString());
                switch (winType)
                {
                    case (int)EnumManager.WIN_TYPE.POLE_NUM:
                        tempRule = new PoleWinRuleData();
                        break;
                    case (int)EnumManager.WIN_TYPE.TIME_NUM:
                        tempRule = new TimeWinRuleData();
                        break;
                    case (int)EnumManager.WIN_TYPE.ENTER_NUM:
                        tempRule = new EnterWinRuleData();
                        break;
                }
                tempRule.setData(winType, wincon, linkId, relation);
                // Keys combine insertion position and type as position*100+type, except that the
                // first entry goes under "000". Example: rows of type 2, 1 and 2 get the keys
                // "000", "101" and "202".
                if (tmpHashtable.ContainsKey( tmpHashtable.Count*100+winType + ""))
                {
                    tmpHashtable[  tmpHashtable.Count*100 +winType + ""] = tempRule;
                }
                else
                {
                    if (tmpHashtable.Count==0)
                    {
                        tmpHashtable.Add("000",tempRule);
                    }else
                    {
                        tmpHashtable.Add(tmpHashtable.Count*100 + winType + "", tempRule);
                    }
                }
            }
            return tmpHashtable;
        }

        /// <summary>
        /// Rows are [id, bad, good, best]; setData receives them reversed as best, good, bad.
        /// </summary>
        private NoSortHashTable createGradeCondition(string starCondition)
        {            
            NoSortHashTable tmpHashtable = new NoSortHashTable();
            ArrayList gradeList = getListData(starCondition);
            GradeBaseRuleData tempRule = null;
            int id=0;
            foreach (ArrayList tempInfo in gradeList)
            {
                id = System.Convert.ToInt32(tempInfo[0].ToString());
                tempRule = new GradeBaseRuleData();
                tempRule.setData(id,System.Convert.ToInt32(tempInfo[3].ToString()), System.Convert.ToInt32(tempInfo[2].ToString()), System.Convert.ToInt32(tempInfo[1].ToString()));
                // Keys are position*100+id without the "000" special case, so a first row with id
                // 3 is stored under "3" and a second row with id 1 under "101".
                if (tmpHashtable.ContainsKey( tmpHashtable.Count*100+id + ""))
                {
                    tmpHashtable[  tmpHashtable.Count*100 +id + ""] = tempRule;
                }
                else
                {
                    tmpHashtable.Add( tmpHashtable.Count*100+id + "", tempRule);
                }
            }
            return tmpHashtable;
        }

        /// <summary>
        /// Rows are [type, condition, punish, other]. The type picks the punish subclass, and that
        /// subclass stores condition in its own field. Keys are built the same way as in the grade
        /// table.
        /// </summary>
        private NoSortHashTable createPunishCondition(string punishCondition)
        {            
            NoSortHashTable tmpHashtable = new NoSortHashTable();
            ArrayList puishList = getListData(punishCondition);
            PunishBaseRuleData tempRule=null;
            int immitType=0;
            foreach (ArrayList tempInfo in puishList)
            {
                immitType = System.Convert.ToInt32(tempInfo[0].ToString());
                switch (immitType)
                {
                    case (int)EnumManager.IMMIT_TYPE.LESS_ENTER:
                        tempRule = new PunishLEnterRuleData();
                        break;
                    case (int)EnumManager.IMMIT_TYPE.NO_NEED_ENTERBALL_NUM:
                        tempRule = new PunishEnterBRuleData();
                        break;
                    case (int)EnumManager.IMMIT_TYPE.HIT_NUM:
                        tempRule = new PunishHitRuleData();
                        break;
                }
                tempRule.setData(immitType, System.Convert.ToInt32(tempInfo[1].ToString()), System.Convert.ToInt32(tempInfo[2].ToString()), System.Convert.ToInt32(tempInfo[3].ToString()));
                if (tmpHashtable.ContainsKey(  tmpHashtable.Count*100 +immitType + ""))
                {
                    tmpHashtable[  tmpHashtable.Count*100 +immitType + ""] = tempRule;
                }
                else
                {
                    tmpHashtable.Add( tmpHashtable.Count*100 +immitType + "", tempRule);
                }
            }
            return tmpHashtable;
        }

        private NoSortHashTable createPosCondition(string pos)
        {
            NoSortHashTable tmpHashtable = new NoSortHashTable();
            // isInt32 is false, so coordinates keep their fractional part.
            ArrayList posList = getListData(pos,false);
            PosBaseRuleData tempPos = null;
            int poleNum=0;
            foreach (ArrayList tempInfo in posList)
            {
                poleNum = System.Convert.ToInt32(tempInfo[0].ToString());
                tempPos = new PosBaseRuleData();
                tempPos.setData(poleNum, System.Convert.ToDouble(tempInfo[1].ToString()), System.Convert.ToDouble(tempInfo[2].ToString()));
                // Rows are [poleNum, x, y] keyed by the int pole number, so a repeated pole
                // replaces the earlier entry.
                if (tmpHashtable.ContainsKey( poleNum))
                {
                    tmpHashtable[ poleNum] = tempPos;
                }
                else
                {
                    tmpHashtable.Add( poleNum, tempPos);
                }
            }
            return tmpHashtable;
        }

		///分析json 数据
        private ArrayList getListData(string info,bool isInt32=true)
        {
            // The callers treat the result as a list of ArrayList rows and index into each row by
            // column.
            ArrayList arrayList = JSONFXControl.getJsonInts(info, isInt32);
            return arrayList;
        }

    }
    public class StepRuleData
    {        
        public int item = 0;
        public int level = 0;
        public int leastMin = 0;
        public int max = 0;
        /// <summary>
        /// 步骤名称
        /// </summary>
        public string name = "";
        public string bgSpriteName = "";

        public void setData(int item, string name, int level, int leastMin, int max, int picID)
        {
            this.item = item;
            this.name = name;
            this.level = level;
            this.leastMin = leastMin;
            this.max = max;
            // Example: picID 2 gives "singleModeHall_2".
            bgSpriteName = SingleModeConfig.SINGLE_MODE_HALL_NAME + picID;
        }
    }
	/// <summary>
	/// 奖杯规则对象
	/// </summary>
    public class GradeBaseRuleData
    {
        public int id;
        public int gradeBest = 0;
        public int gradeGood = 0;
        public int gradeBad = 0;

		public virtual void setData(int id,int gradeBest, int gradeGood, int gradeBad)
        {
            this.id = id;
            this.gradeBest = gradeBest;
            this.gradeGood = gradeGood;
            this.gradeBad = gradeBad;
        }
        /// <summary>
        ///  分析num在规则中 返回几星
        /// </summary>
        /// <param name="num">比赛结果</param>
        /// <param name="id"> 规则类型</param>
        /// <returns>几星 </returns>
        public int judgeStar(int num,int id)
        {
            // Rule types other than TIME and GAN_SHU return this initial 2.
            int star=2;
            switch (id)
            {
                // For time, lower is better. With gradeBest 30 and gradeBad 60, a result of 25
                // gives 3, 60 gives 1 and 45 gives 2.
                case (int)EnumManager.START_TYPE.TIME:
                    if (num<=gradeBest)
                    {
                        star=3;
                    }else if (num>=gradeBad)
                    {
                        star = 1;
                    }else
                    {
                        star = 2;
                    }
                    break;
                // For stroke count the comparison is reversed: num at or above gradeBad gives 3,
                // num at or below gradeGood gives 1, and values in between return the initial 2.
                case (int)EnumManager.START_TYPE.GAN_SHU:
                    if (num >= gradeBad)
                    {
                        star = 3;
                    }
                    else if (num <= gradeGood)
                    {
                        star = 1;

                    }else
                    {
                        num = 2;
                    }
                    break;
            }
            return star;
        }
    }

	/// <summary>
	/// 坐标对象
	/// </summary>
    public class PosBaseRuleData
    {
        public int id;
        public double x=0;
        public double y = 0;
        public double z = 0;

		/// <summary>
		/// Only x and y are assigned here; z keeps its current value.
		/// </summary>
		public void setData(int id,double x, double y)
		{
			this.id = id;
			this.x = x;
			this.y=y;
		}
    }

	/// <summary>
	/// 惩罚规则对象
	/// </summary>
    public class PunishBaseRuleData
    {
        public int id;
        public int punish=0;        
        public int otherCondition = 0;

		/// <summary>
		/// The base does not keep condition; each subclass copies it into its own field.
		/// </summary>
		public virtual void setData(int id,int condition, int punish, int otherCondition)
		{
			this.id = id;
			this.punish = punish;
			this.otherCondition = otherCondition;
		}		
    }
	//入球惩罚对象
    public class PunishEnterBRuleData : PunishBaseRuleData
    {
        /// <summary>
        /// 最少入球数
        /// </summary>
        public int noNeedEnterBallNum = 0;

		public override void setData(int id, int condition, int punish, int otherCondition)
		{
			base.setData(id, condition, punish, otherCondition);
			noNeedEnterBallNum = condition;
        }
    }
	//击球惩罚对象
    public class PunishHitRuleData : PunishBaseRuleData
    {
        /// <summary>
        /// 狠击法则次数
        /// </summary>
        public int hitNum = 0;

		public override void setData(int id,int condition, int punish, int otherCondition)
		{
			base.setData(id, condition, punish, otherCondition);
			hitNum = condition;
        }
    }
	//少入
    public class PunishLEnterRuleData : PunishBaseRuleData
    {
        public int lessEnterNum = 0;

		public override void setData(int id, int condition, int punish, int otherCondition)
		{
			base.setData(id, condition, punish, otherCondition);
            lessEnterNum = condition;
        }
    }

	/// <summary>
	/// 球进奖杯对象
	/// </summary>
	public class EnterWinRuleData : WinBaseRuleData
	{
		/// <summary>
		/// 球进奖杯情况
		/// </summary>
		public int EnterBallNum = 0;

		public override void setData(int id,int condition,  string linkId, int relation)
		{
			base.setData(id, condition, linkId, relation);
			EnterBallNum = condition;
		}

		/// <summary>
		/// Returns 1 if the list holds an element equal to EnterBallNum, otherwise 0.
		/// ArrayList.Contains uses Equals, so an element matches only if it is a boxed int with the
		/// same value.
		/// </summary>
		public int judgeWin(ArrayList list)
		{
			int back = 0;
			if (list.Contains(EnterBallNum))
				back = 1;
			return back;
		}
	}
	/// <summary>
	/// 杆数奖杯对象
	/// </summary>
	public class PoleWinRuleData : WinBaseRuleData
	{
		/// <summary>
		/// 杆数奖杯情况
		/// </summary>
		public int mostGanShu = 0;

		public override void setData(int id, int condition,  string linkId, int relation)
		{
			base.setData(id, condition, linkId, relation);
			mostGanShu = condition;
		}

		/// <summary>
		/// Returns 0 when the stroke count is strictly below mostGanShu and -1 otherwise: with
		/// mostGanShu 5, a count of 4 gives 0 and a count of 5 gives -1.
		/// </summary>
		public int judgeWin(int currentGanshu)
		{
			int back = 0;
			if (currentGanshu < mostGanShu)
				back = 0;
			else back = -1;
			return back;
		}
	}
	/// <summary>
	/// 时间奖杯对象
	/// </summary>
	public class TimeWinRuleData : WinBaseRuleData
	{
		/// <summary>
		///  时间奖杯情况  长秒
		/// </summary>
		public int mostTime = 0;

		public override void setData(int id, int condition,  string linkId, int relation)
		{
			base.setData(id, condition, linkId, relation);
			mostTime = condition;
		}
        /// <summary>
        /// 跟奖杯规则判断是否获得
        /// </summary>
        /// <param name="time"></param>
        /// <returns> 为 1 赢  为-1 输</returns>
        public int judgeWin(int time)
        {
            // Equal time still wins: with mostTime 60, a time of 60 gives 1 and 61 gives -1.
            int back = 1;
            if (mostTime<time)
            {
                back = -1;
            }
            return back;
        }
	}
	/// <summary>
	/// 奖杯规则对象基类
	/// </summary>
	public class WinBaseRuleData
	{
		/// <summary>
		/// 属于关卡几的奖杯 1表示第一关
		/// </summary>
		public int id = 0;
		/// <summary>
		/// 连接id
		/// </summary>
		public string linkId = "";
		/// <summary>
		/// 补充关系
		/// </summary>
		public int relation = 0;
		
		/// <summary>
		/// Stores id, linkId and relation; each subclass copies condition into its own threshold
		/// field.
		/// </summary>
		public virtual void setData(int id,int condition, string linkId, int relation)
        {
            this.id = id;            
            this.linkId = linkId;
            this.relation = relation;
        }
    }

	/// <summary>
	/// 单人模式步骤数据
	/// </summary>
	public class StepData
	{
		public int id;

		/// <summary>
		/// 步骤下最大关卡数
		/// </summary>
		public int max;
		/// <summary>
		/// 玩家打完的关卡数
		/// </summary>
		public int min;
		/// <summary>
		/// 打完一个步骤累计星数
		/// </summary>
		public int leastMin;
		/// <summary>
		/// 是否打开 1 表示打开
		/// </summary>
		public int open;
		/// <summary>
		/// 等级限制
		/// </summary>
		public int level;

		/// <summary>
		/// Fields follow getData's order, and index 2 is not read here, so max keeps its current
		/// value.
		/// </summary>
		public void setData(string[] list)
        {
            this.id = System.Convert.ToInt32(list[0]);
            this.min = System.Convert.ToInt32(list[1]);
            this.open = System.Convert.ToInt32(list[3]);
            this.level = System.Convert.ToInt32(list[4]);
            this.leastMin = System.Convert.ToInt32(list[5]);
        }
        /// <summary>
        /// The hall view calls this to build a default step record when none is cached, passing
        /// open as T_ENABLE.
        /// </summary>
        public void setFaultData(int id,  int min, int max, int open, int level, int leastMin)
        {
            this.id = id;            
            this.min = min;            
            this.open = open;
            this.level = level;
            this.leastMin = leastMin;
        }

        public string getData()
        {
            string str="";
            // Example: id 1, min 1, max 1, open 1, level 0, leastMin 0 gives "1_1_1_1_0_0".
            str= id+"_"+min+"_"+max+"_"+open+"_"+level+"_"+leastMin;
            return str;
        }
	}
}

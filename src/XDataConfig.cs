/*
 * Holds the loaded game configs. Every field is null until Init runs, and calling Init again
 * replaces each one with a fresh, empty instance.
 */
using UnityEngine;

public class XDataConfig {

	public LevelConfig LevelSets;
	public StoreChipConfig ChipConfig;
	public StandAloneConfig standAloneConfig;
	public GoodsConfig  goodsConfig;
	public TasksConfig tasksConfig;
	public ExchangeGoodsConfig exchangeConfig;

	public XDataConfig()
	{
	}

	public void Init()
	{
		LevelSets = new LevelConfig();
		ChipConfig = new StoreChipConfig ();
		standAloneConfig = new StandAloneConfig();
		goodsConfig = new GoodsConfig();
		tasksConfig = new TasksConfig ();
		exchangeConfig = new ExchangeGoodsConfig();
	}

	



}

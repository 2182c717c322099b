/// <summary>Ids of LangConfig texts, by name.</summary>
public enum LangType
{
	/// <summary>"台球新人": the name given to a player who has none.</summary>
	StringManagerSystemNickName = 20,
	/// <summary>"您获得{0}筹码".</summary>
	Get_Chouma = 115,
	/// <summary>"游客用户": a guest account.</summary>
	Account_Guest = 201
}

namespace GameSetting
{
	// Which targets a mass skill reaches.
	public enum MassSkillType
	{
		None,
		Single,
		Row,
		Column,
		All
	};
}
